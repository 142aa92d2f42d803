/*
 * Picks one of four styles from a rocket side and an alliance colour in a multi-binding. values[0]
 * is read as a RocketType and values[1] as an AllianceType. The near styles serve
 * RocketScoringSide and the far styles serve RocketFarSide. Any combination the switches do not
 * cover yields null.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2019.Enums;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace RALVIDOR.GameSpecific.Module.Converters
{
    public class RocketTypeAllianceToStyleConverter : IMultiValueConverter
    {
        /// <summary>
        /// These are set from outside, typically in XAML where the converter is declared, and a
        /// style left unset is returned as null.
        /// </summary>
        public Style RedNearStyle { get; set; }
        public Style BlueNearStyle { get; set; }
        public Style RedFarStyle { get; set; }
        public Style BlueFarStyle { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Going through ToString and Enum.Parse accepts either the enum value itself or its
            // name as a string. A null entry, an unmatched name or fewer than two values throws.
            var rocketType = (RocketType)System.Enum.Parse(typeof(RocketType), values[0].ToString());
            var allianceType = (AllianceType)System.Enum.Parse(typeof(AllianceType), values[1].ToString());
            Style style = null;
            switch (rocketType)
            {
                // For example, RocketScoringSide with Blue returns BlueNearStyle.
                case RocketType.RocketScoringSide:
                    switch (allianceType)
                    {
                        case AllianceType.Red:
                            style = RedNearStyle;
                            break;
                        case AllianceType.Blue:
                            style = BlueNearStyle;
                            break;
                    }
                    break;
                case RocketType.RocketFarSide:
                    switch (allianceType)
                    {
                        case AllianceType.Red:
                            style = RedFarStyle;
                            break;
                        case AllianceType.Blue:
                            style = BlueFarStyle;
                            break;
                    }
                    break;
            }
            return style;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
