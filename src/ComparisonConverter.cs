/*
 * Links radio buttons to one enum-valued property: a button is checked when the bound value equals
 * its converter parameter, and checking it writes that parameter back.
 */
using Brimeto.Ribbon.Resources;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// Converter for the radio buttons (which correspond to an enum value)
    /// </summary>
    class ComparisonConverter : IValueConverter
    {
        public object Convert(object value,
                      Type targetType,
                      object parameter,
                      CultureInfo culture)
        {
            // A null value gives null, not false.
            return value?.Equals(parameter);
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // An unchecked button returns Binding.DoNothing, so the source keeps the value that
            // the newly checked button wrote.
            return value != null && value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
