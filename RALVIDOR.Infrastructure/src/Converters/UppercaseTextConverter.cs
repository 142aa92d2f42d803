/*
 * Upper-cases bound text for display, optionally after formatting it with the parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RALVIDOR.Infrastructure.Converters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class UppercaseTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is string)
            {
                // The parameter is a format string, so "Team {0}" with 254 gives "TEAM 254".
                // ToUpper uses the current culture, not the culture argument.
                return string.Format(parameter as string, value).ToUpper();
            }
            return (value ?? string.Empty).ToString().ToUpper();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
