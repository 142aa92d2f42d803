/*
 * Reports whether a bound date equals DateTime.MinValue, DateTime.MaxValue, or either one, as
 * chosen by the converter parameter, and returns false for null input.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RALVIDOR.Infrastructure.Converters
{
    [ValueConversion(typeof(DateTime), typeof(Boolean))]
    public class IsDateMinOrMaxConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isMatch = false;

            if (value != null)
            {
                DateTime dtValue = new DateTime();
                // Non-DateTime values are parsed from their text. A failed parse leaves dtValue at
                // DateTime.MinValue, so unparseable text matches both the MIN test and the
                // no-parameter test.
                if (value is DateTime)
                    dtValue = (DateTime)value;
                else
                    DateTime.TryParse(value.ToString(), out dtValue);

                if (parameter == null)
                {
                    isMatch = dtValue == DateTime.MinValue || dtValue == DateTime.MaxValue;
                }
                else
                {

                    // Matching is case-insensitive, so "min" works; any other parameter leaves the
                    // result false.
                    switch (parameter.ToString().ToUpper())
                    {
                        case "MIN":
                            isMatch = dtValue == DateTime.MinValue;
                            break;

                        case "MAX":
                            isMatch = dtValue == DateTime.MaxValue;
                            break;

                        default:
                            break;
                    }
                }
            }

            return isMatch;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
