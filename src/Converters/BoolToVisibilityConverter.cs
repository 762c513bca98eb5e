/*
 * Maps a bool binding value to one of two Visibility values. By default true gives Visible and
 * false gives Collapsed, and both can be changed through True and False.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SpaceNaviBitmapExTest.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        public BoolToVisibilityConverter()
        {
            True = Visibility.Visible;
            False = Visibility.Collapsed;
        }
        public Visibility True { get; set; }
        public Visibility False { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or non-bool input returns Binding.DoNothing, so the target keeps its current
            // value.
            if (value == null)
                return Binding.DoNothing;

            if (!(value is bool))
                return Binding.DoNothing;

            return (bool)value ? True : False;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
