/*
 * Picks BlueStyle or RedStyle from an AllianceType, so an element bound to an alliance takes the
 * matching look. Both styles are plain settable properties, usually assigned where the converter
 * is declared, and Convert only reads them. Conversion back is not supported and throws.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// AllianceTypeToStyleConverter
    /// </summary>
    public class AllianceTypeToStyleConverter : IValueConverter
    {
        /// <summary>
        /// BlueStyle
        /// </summary>
        public Style BlueStyle { get; set; }

        /// <summary>
        /// RedStyle
        /// </summary>
        public Style RedStyle { get; set; }

        /// <summary>
        /// Convert code
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>result</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Members other than Blue and Red return null. Blue or Red also return null when their
            // style property was never assigned.
            Style result = null;
            // Unboxing cast, so value must be a boxed AllianceType, and null throws here instead
            // of returning null.
            AllianceType alliance = (AllianceType)value;
            switch (alliance)
            {
                case AllianceType.Blue:
                    {
                        result = this.BlueStyle;
                        break;
                    }
                case AllianceType.Red:
                    {
                        result = this.RedStyle;
                        break;
                    }
            }
            return result;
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
            throw new NotImplementedException();
        }
    }
}
