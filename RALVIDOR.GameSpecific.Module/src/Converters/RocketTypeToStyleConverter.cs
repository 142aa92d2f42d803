/*
 * Turns a bound rocket value into one of two styles set on the converter, one for the scoring-side
 * rocket and one for the far-side rocket; binding back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using S20 = RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.Module.Converters
{
    public class RocketTypeToStyleConverter : IValueConverter
    {
        public Style NearStyle { get; set; }
        public Style FarStyle { get; set; }
        public object Convert(object values, Type targetType,
            object parameter, CultureInfo culture)
        {
            // The value is matched by its text, so either a RocketType or a string holding a
            // member name parses.
            var converter = (S20.RocketType)Enum.Parse(typeof(S20.RocketType), values.ToString());
            Style rocketStyle = null;
            switch (converter)
            {
                case S20.RocketType.RocketScoringSide: rocketStyle = NearStyle; break;
                case S20.RocketType.RocketFarSide:  rocketStyle = FarStyle; break;
            }
            return rocketStyle;
        }
        public object ConvertBack(object value, Type targetTypes,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
