/*
 * Shows an element only when a bound enum value equals the converter parameter. In the other
 * direction it turns the parameter's name into a member of the target enum type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// EnumVisibilityConverter
    /// </summary>
    public class EnumVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>result</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a named member, such as a flag combination, yields UnsetValue. A
            // null value throws on GetType, and a non-enum value makes IsDefined throw.
            if (!Enum.IsDefined(value.GetType(), value))
                return DependencyProperty.UnsetValue;

            // This uses the parameter's Equals, so only a parameter that is the same enum member
            // gives Visible. A null parameter throws, and Hidden keeps the element's layout space.
            return (parameter.Equals(value) ? Visibility.Visible : Visibility.Hidden);
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;
            // A non-string parameter gives UnsetValue. Otherwise Enum.Parse throws when no member
            // of targetType has that name.
            return Enum.Parse(targetType, parameterString);
        }
    }
}
