/*
 * Chooses a grid row or column size from an AllianceType, so a layout can give the blue and red
 * sides different sizes by binding a definition to the alliance. The consumer sets BlueLength and
 * RedLength, and any other alliance value yields a zero-star length. Converting back throws
 * NotImplementedException.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// AllianceTypeToGridLengthConverter
    /// </summary>
    public class AllianceTypeToGridLengthConverter : IValueConverter
    {
        /// <summary>
        /// BlueLength
        /// </summary>
        public GridLength BlueLength { get; set; }

        /// <summary>
        /// RedLength
        /// </summary>
        public GridLength RedLength { get; set; }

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
            // This is the default for members other than Blue and Red. Zero stars takes no share
            // of the remaining star space, so the row or column collapses unless it has a minimum
            // size.
            GridLength result = new GridLength(0, GridUnitType.Star);
            // The value must be a boxed AllianceType, and null throws on this unboxing cast.
            AllianceType alliance = (AllianceType)value;
            switch (alliance)
            {
                case AllianceType.Blue:
                    {
                        result = this.BlueLength;
                        break;
                    }
                case AllianceType.Red:
                    {
                        result = this.RedLength;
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
