/*
 * Maps a bool to Visibility, collapsing when true and showing when false; conversion runs one way
 * only.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Brimeto.Ribbon.OverRide
{
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing a null or non-bool value throws here.
            return (bool)value ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any two-way binding that uses this converter fails here.
            throw new NotSupportedException();
        }
    }
}
