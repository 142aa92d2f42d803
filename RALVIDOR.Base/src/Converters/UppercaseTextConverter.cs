using System;
using System.Globalization;
using System.Windows.Data;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// UppercaseTextConverter
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class UppercaseTextConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert value
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>object</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A string parameter is a format pattern, and the literal text is uppercased too:
            // "Team {0}" with "Red" gives "TEAM RED". ToUpper uses the current culture, not the
            // culture argument.
            if (parameter is string)
                return string.Format(parameter as string, value).ToUpper();

            else
                return (value ?? string.Empty).ToString().ToUpper();
        }

        /// <summary>
        /// Convert object back
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>object</returns>
        /// <remarks>Not to be used as we are not trying to convert back.</remarks>

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
        #endregion
    }
}
