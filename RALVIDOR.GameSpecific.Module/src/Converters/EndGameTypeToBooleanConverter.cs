/*
 * Returns true when the bound value equals any element of the array passed as the converter
 * parameter; a null value or parameter gives false.
 */
using System;
using System.Windows.Data;

namespace RALVIDOR.GameSpecific.Module.Converters
{
    public class EndGameTypeToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return false;
            }

            // A non-array parameter throws here; elements are compared with Equals, so a boxed
            // enum only matches entries of the same enum type.
            var validTypes = (Array)parameter;

            foreach (var validType in validTypes)
            {
                if (value.Equals(validType)) return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Don't currently need to convert back - don't use this for two way data bindings
            return null;
        }
    }
}
