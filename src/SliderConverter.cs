/*
 * Formats a slider's double value as a whole-number percentage label, so 42.6 becomes "43%".
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Wpf_App
{
    public class SliderConverter : IValueConverter
    {
        public object Convert(object value, Type tagetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double dblValue = (double)value;
            // Math.Round rounds halves to the even number by default, so 2.5 shows "2%" and 3.5
            // shows "4%".
            dblValue = Math.Round(dblValue, 0);
            return dblValue.ToString() + "%";
        }

        public object ConvertBack(object value, Type tagetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
