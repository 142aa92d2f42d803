/*
 * Maps a color sensor reading to a brush for WPF bindings and maps a brush back to a reading; the
 * three brush properties serve both directions, so replacing one changes both.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.Module.Converters
{
    [ValueConversion(typeof(ColorSensorColorType), typeof(Brush))]
    public class ColorSensorToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Defaults to the shared Brushes.Red instance; setting BrushForRed, for example from XAML,
        /// replaces it for Convert and ConvertBack alike.
        /// </summary>
        private Brush _redBrush = Brushes.Red;

        public Brush BrushForRed
        {
            get { return _redBrush; }
            set { _redBrush = value; }
        }

        private Brush _blueBrush = Brushes.Blue;

        public Brush BrushForBlue
        {
            get { return _blueBrush; }
            set { _blueBrush = value; }
        }

        private Brush _unknownBrush = Brushes.Black;

        public Brush BrushForUnknown
        {
            get { return _unknownBrush; }
            set { _unknownBrush = value; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value convertible to an integer works here, such as a boxed enum or a raw int,
            // and a null value becomes 0 before the check.
            var intColor = System.Convert.ToInt32(value);
            // Integers with no matching enum member, such as an out-of-range number, skip the
            // switch and get BrushForUnknown.
            if (Enum.IsDefined(typeof(ColorSensorColorType), intColor))
            {
                switch ((ColorSensorColorType)intColor)
                {
                    case ColorSensorColorType.Red: return BrushForRed;
                    case ColorSensorColorType.Blue: return BrushForBlue;
                    default: return BrushForUnknown;
                }
            }

            return BrushForUnknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Comparison is by reference, so only the exact instance held in BrushForRed or
            // BrushForBlue maps back; an equal-looking new brush yields None.
            if (value == BrushForRed)
            {
                return ColorSensorColorType.Red;
            }
            else if (value == BrushForBlue)
            {
                return ColorSensorColorType.Blue;
            }

            return ColorSensorColorType.None;
        }
    }
}
