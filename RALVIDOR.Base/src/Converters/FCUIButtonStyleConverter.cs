/*
 * Selects a button style from an FCUIButtonStyleType. PrimaryFlow, AlternateFlow, ExceptionFlow
 * and PrimaryFlowHazard each map to their own Style property, which the consumer sets when
 * declaring the converter. Convert only reads those properties, so changing one affects later
 * conversions only. Unlisted values, and listed ones whose property is unset, give null.
 * Conversion back throws.
 */
using RALVIDOR.Base.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// FCUIButtonStyleConverter
    /// </summary>
    [ValueConversion(typeof(FCUIButtonStyleType), typeof(Style))]
    public class FCUIButtonStyleConverter : IValueConverter
    {
        /// <summary>
        /// PrimaryFlowStyle
        /// </summary>
        public Style PrimaryFlowStyle { get; set; }
        
        /// <summary>
        /// AlternateFlowStyle
        /// </summary>
        public Style AlternateFlowStyle { get; set; }

        /// <summary>
        /// ExceptionFlowStyle
        /// </summary>
        public Style ExceptionFlowStyle { get; set; }
        
        /// <summary>
        /// PrimaryFlowHazardStyle
        /// </summary>
        public Style PrimaryFlowHazardStyle { get; set; }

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
            // Stays null for any enum value that has no case below.
            Style result = null;
            // The value must be a boxed FCUIButtonStyleType, and null throws on this unboxing
            // cast.
            FCUIButtonStyleType style = (FCUIButtonStyleType)value;
            switch (style)
            {
                // Case order has no effect because each enum member matches at most one case. For
                // example, PrimaryFlowHazard returns PrimaryFlowHazardStyle, not PrimaryFlowStyle.
                case FCUIButtonStyleType.PrimaryFlowHazard:
                    {
                        result = this.PrimaryFlowHazardStyle;
                        break;
                    }
                case FCUIButtonStyleType.PrimaryFlow:
                    {
                        result = this.PrimaryFlowStyle;
                        break;
                    }
                case FCUIButtonStyleType.AlternateFlow:
                    {
                        result = this.AlternateFlowStyle;
                        break;
                    }
                case FCUIButtonStyleType.ExceptionFlow:
                    {
                        result = this.ExceptionFlowStyle;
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
            // Only one-way bindings can use this converter, because any write back to the source
            // throws NotImplementedException.
            throw new NotImplementedException();
        }
    }
}
