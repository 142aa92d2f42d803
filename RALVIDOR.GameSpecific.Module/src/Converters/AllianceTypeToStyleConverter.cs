/*
 * Converts an AllianceType value into one of two Style objects assigned to the converter's
 * properties, for one-way WPF bindings: Red yields RedStyle and Blue yields BlueStyle.
 */
namespace RALVIDOR.GameSpecific.Module.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Common.Base.Enums;

    public class AllianceTypeToStyleConverter : IValueConverter
    {
        public Style BlueStyle { get; set; }
        public Style RedStyle { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var retval = default(Style);
            
            // This is an unboxing cast, so a null value or a boxed value of another type throws
            // instead of returning null.
            var allianceType = (AllianceType) value;
            switch (allianceType)
            {
                case AllianceType.Red:
                {
                    retval = RedStyle;
                }
                    break;
                case AllianceType.Blue:
                {
                    retval = BlueStyle;
                }
                    break;
            }

            // Any enum value other than Red or Blue skips both cases and returns null.
            return retval;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
