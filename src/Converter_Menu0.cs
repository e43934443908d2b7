/*
 * An IValueConverter that turns an integer selection value into a top-to-bottom
 * LinearGradientBrush. The value 0 gets a brush from (24,76,225) at the top to (22,136,242) at the
 * bottom. Every other integer gets one from (40,42,45) at the top to (86,90,96) at the bottom.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Wpf_App
{
    public class Converter_Menu0 : IValueConverter
    {
        public object Convert(object value,Type targetType,object parameter,CultureInfo culture)
        {
            if((int)value != 0)
            {
                LinearGradientBrush mylgb = new LinearGradientBrush();
                mylgb.StartPoint = new Point(0.5, 0);
                mylgb.EndPoint = new Point(0.5, 1);
                GradientStop mygs = new GradientStop();
                mygs.Color = Color.FromArgb(255, 86, 90, 96);
                // The bottom stop is added first, but stops are placed by offset, not by the order
                // they are added, so the gradient still runs from (40,42,45) down to (86,90,96).
                mygs.Offset = 1;
                mylgb.GradientStops.Add(mygs);
                GradientStop mygs2 = new GradientStop();
                mygs2.Color = Color.FromArgb(255, 40, 42, 45);
                mygs2.Offset = 0;
                mylgb.GradientStops.Add(mygs2);
                return mylgb;
            }
            else
            {
                LinearGradientBrush mylgb = new LinearGradientBrush();
                mylgb.StartPoint = new Point(0.5, 0);
                mylgb.EndPoint = new Point(0.5, 1);
                GradientStop mygs = new GradientStop();
                mygs.Color = Color.FromArgb(255, 24, 76, 225);
                mygs.Offset = 0;
                mylgb.GradientStops.Add(mygs);
                GradientStop mygs2 = new GradientStop();
                mygs2.Color = Color.FromArgb(255, 22, 136, 242);
                mygs2.Offset = 1;
                mylgb.GradientStops.Add(mygs2);
                return mylgb;
            }
        }
        public object ConvertBack(object value,Type targetType,object parameter,CultureInfo culture)
        {
            // A binding that writes back through this converter ends here with an exception, so it
            // only fits one-way bindings.
            throw new NotImplementedException();
        }
    }
}
