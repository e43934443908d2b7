/*
 * Turns an integer binding value into a new top-to-bottom two-stop gradient brush on each call,
 * with one gradient for zero and another for any other value; conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Wpf_App
{
    public class Converter_MS0 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed int, so null or another numeric type throws before
            // either branch runs.
            if ((int)value != 0)
            {
                LinearGradientBrush aColor = new LinearGradientBrush();
                // The relative points run the gradient from top centre to bottom centre.
                aColor.StartPoint = new Point(0.5, 0);
                aColor.EndPoint = new Point(0.5, 1);
                GradientStop aGradient2 = new GradientStop();
                aGradient2.Color = Color.FromArgb(255, 86, 90, 96);
                aGradient2.Offset = 1.0;
                // The Offset values, not the order the stops are added, set where each stop sits,
                // so the offset-0 stop added next ends up at the top.
                aColor.GradientStops.Add(aGradient2);

                GradientStop aGradient1 = new GradientStop();
                aGradient1.Color = Color.FromArgb(255, 40, 42, 45);
                aGradient1.Offset = 0.0;
                aColor.GradientStops.Add(aGradient1);
                return aColor;
            }

            //value = 0 color = blue
            else
            {
                LinearGradientBrush aColor = new LinearGradientBrush();
                aColor.StartPoint = new Point(0.5, 0);
                aColor.EndPoint = new Point(0.5, 1);
                GradientStop aGradient1 = new GradientStop();
                aGradient1.Color = Color.FromArgb(255, 24, 76, 225);
                aGradient1.Offset = 0.0;
                aColor.GradientStops.Add(aGradient1);

                GradientStop aGradient2 = new GradientStop();
                aGradient2.Color = Color.FromArgb(255, 22, 136, 242);
                aGradient2.Offset = 1.0;
                aColor.GradientStops.Add(aGradient2);

                return aColor;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any call throws, so bindings using this converter must not write values back to
            // their source.
            throw new NotImplementedException();
        }
    }
}
