using RALVIDOR.Common.Base.Enums;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// AllianceTypeToColorConverter
    /// </summary>
    public class AllianceTypeToColorConverter : IValueConverter
    {
        /// <summary>
        /// Color for Blue
        /// </summary>
        public Color ColorForBlue { get; set; }

        /// <summary>
        /// Color for Red
        /// </summary>
        public Color ColorForRed { get; set; }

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
            // Transparent is returned for any alliance without a case, so nothing is drawn for it.
            Color result = Colors.Transparent;
            // This is an unboxing cast, so a null value throws. The binding must supply an
            // AllianceType.
            AllianceType allianceType = (AllianceType)value;
            switch (allianceType)
            {
                case AllianceType.Blue:
                    {
                        // Until set in XAML, both colour properties hold default(Color), whose
                        // alpha is 0, so they also render transparent.
                        result = this.ColorForBlue;
                        break;
                    }
                case AllianceType.Red:
                    {
                        result = this.ColorForRed;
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
        /// <returns>targetType</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
