/*
 * Converts a bound int into a WPF brush. Each of the eleven converter classes compares the value
 * with its own fixed number (3 to 5 for the MS classes, 1 to 8 for the RS classes). On a match it
 * returns a blue top-to-bottom gradient, and on any other value a dark grey one. Every Convert
 * call builds a new LinearGradientBrush, so no brush instance is shared between bound elements.
 * The classes hold no state and do not call each other, and ConvertBack throws in every class, so
 * only one-way bindings can use them.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;
namespace Wpf_App
{
    /// <summary>
    /// Keyed on 3: a bound 3 yields the blue brush, while 2, 4 or any other int yields the grey
    /// one.
    /// </summary>
    public class Converter_MS3 : IValueConverter
    {
        /// <summary>
        /// Builds the brush from scratch on each call. targetType, parameter and culture are
        /// ignored, so the same value always gives the same colours whatever the target property or
        /// converter parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed int. Unboxing null throws NullReferenceException,
            // and a boxed long or string throws InvalidCastException, so the source property has
            // to be an int.
            // Every value other than 3, including negatives and zero, takes the grey branch.
            if ((int)value != 3)
            {
                // A new, unfrozen brush per call means each bound element owns its brush, and
                // changing it on one element leaves the others untouched.
                LinearGradientBrush lgb = new LinearGradientBrush();
                // With the default relative mapping mode, (0.5, 0) to (0.5, 1) runs the gradient
                // from the top centre to the bottom centre of the element. The colour then changes
                // only vertically and fits any width or height.
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                // This stop is added first, but gradient stops are placed by their offset, not by
                // insertion order, so this lighter grey (86, 90, 96) lands at the bottom edge.
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                // Offset 0 puts the darker grey (40, 42, 45) at the top. Halfway down, the default
                // sRGB linear interpolation gives about (63, 66, 71).
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                // Matching branch: same vertical geometry as the grey brush, and only the colours
                // differ.
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                // The deeper blue (24, 76, 225) sits at the top. With the lighter blue (22, 136,
                // 242) at the bottom, the middle of the element comes out near (23, 106, 234), and
                // alpha 255 keeps both stops fully opaque.
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        /// <summary>
        /// Throws on every call, so a TwoWay or OneWayToSource binding fails as soon as the target
        /// sends a value back; bindings through this converter must stay one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType,object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Same brushes as Converter_MS3, but keyed on 4: a bound 4 gets the blue gradient, while 3 or
    /// 5 get the grey one.
    /// </summary>
    public class Converter_MS4 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // As in every class here, the cast needs a boxed int. A null or non-int source throws
            // here instead of reaching the grey branch.
            if ((int)value != 4)
            {
                // Grey branch, taken for every int except 4, including 0 before the source
                // property is first set.
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                // Blue branch, reached only when the value is exactly 4.
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        /// <summary>
        /// Throws on any call, like every ConvertBack here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 5, the highest MS number. 6 or more, like any other value that is not 5, returns
    /// grey.
    /// </summary>
    public class Converter_MS5 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A plain equality test with no range check, so 5 is the only value that reaches the
            // blue branch.
            if ((int)value != 5)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                // Returned for 5 only, with the same stop colours and offsets as the other blue
                // branches.
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 1. Zero and negative values can never match, so they always get the grey brush.
    /// </summary>
    public class Converter_RS1 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: a value of 1 skips this block and returns the blue brush; 0 or 2 enter it
            // and return grey.
            if ((int)value != 1)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 2: the value 2 gives the blue gradient, while 1 or 3 give grey.
    /// </summary>
    public class Converter_RS2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((int)value != 2)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                // Only a bound 2 reaches this blue brush.
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        /// <summary>
        /// Throws on any call, so this converter also suits only one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 3, the same number as Converter_MS3, so the two return brushes with identical
    /// colours for any given value, though each call still makes its own instance.
    /// </summary>
    public class Converter_RS3 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((int)value != 3)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 4, sharing its number with Converter_MS4. Example: 4 returns the brush that runs
    /// from (24, 76, 225) at the top to (22, 136, 242) at the bottom.
    /// </summary>
    public class Converter_RS4 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((int)value != 4)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 5, like Converter_MS5: both turn blue together and grey together.
    /// </summary>
    public class Converter_RS5 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((int)value != 5)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 6, which has no MS counterpart: 6 gives blue, while 5 and 7 give grey.
    /// </summary>
    public class Converter_RS6 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed long or double holding 6 still throws at this cast, since unboxing needs the
            // exact int type.
            if ((int)value != 6)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 7: only 7 selects the blue gradient built below.
    /// </summary>
    public class Converter_RS7 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((int)value != 7)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Keyed on 8, the largest number in the RS series. Values above 8 match no converter here and
    /// always give grey.
    /// </summary>
    public class Converter_RS8 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((int)value != 8)
            {
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 86, 90, 96);
                gs1.Offset = 1.0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 40, 42, 45);
                gs2.Offset = 0;
                lgb.GradientStops.Add(gs2);
                return lgb;
            }
            else
            {
                // Reached only for 8; the two blue stops are placed by offset as in every class.
                LinearGradientBrush lgb = new LinearGradientBrush();
                lgb.StartPoint = new Point(0.5, 0);
                lgb.EndPoint = new Point(0.5, 1);
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 24, 76, 225);
                gs1.Offset = 0;
                lgb.GradientStops.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 22, 136, 242);
                gs2.Offset = 1.0;
                lgb.GradientStops.Add(gs2);

                return lgb;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
