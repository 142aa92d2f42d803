using System;
using System.Globalization;
using System.Windows.Data;

namespace RALVIDOR.Settings.Module.Converters
{
    /// <summary>
    /// Checks a radio button when the bound enum equals the member named by the parameter, and
    /// sets that member when the button is checked.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == (string)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool b && b) ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
        }
    }
}
