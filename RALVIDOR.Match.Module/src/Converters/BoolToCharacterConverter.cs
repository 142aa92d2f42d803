using System;
using System.Windows.Data;
namespace RALVIDOR.Match.Module.Converters
{
    /// <summary>
    /// Converter to inform the datagrid that casts a true/false value to a True character
    /// or a False character
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class BoolToCharacterConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Defaults are "T" and "F". StringForTrue and StringForFalse can override them from XAML.
        /// </summary>
        private string _trueString = "T";
        private string _falseString = "F";

        /// <summary>
        /// Casts directly, so a null or non-bool value throws instead of falling back to a string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
            {
                return _trueString;
            }
            else
            {
                return _falseString;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns false whatever the text, so a two-way binding would write false back.
            return false; //this shouldn't happen
        }

        /// <summary>
        /// Gets or sets the string that represents a true value
        /// </summary>
        public string StringForTrue
        {
            get
            {
                return _trueString;
            }
            set
            {
                _trueString = value;
            }
        }

        /// <summary>
        /// Gets or sets the string that represents a false value
        /// </summary>
        public string StringForFalse
        {
            get
            {
                return _falseString;
            }
            set
            {
                _falseString = value;
            }
        }
    }
}
