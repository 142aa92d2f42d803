/*
 * Maps a BayPreMatchType to a bitmap of a game-piece image for one-way WPF bindings. Convert picks
 * a file name from the enum value and loads it from the Images/GamePieces resources of the module
 * assembly. ConvertBack is not supported and throws.
 */
using RALVIDOR.GameSpecific.S2019.Enums;

using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RALVIDOR.GameSpecific.Module.Converters
{
    [ValueConversion(typeof(BayPreMatchType), typeof (ImageSource))]
    public class BayPreMatchToImageUriConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource uri = null;
            string filename = null;
            // The value must be a boxed BayPreMatchType, because a null or a string makes this
            // unboxing throw.
            var type = (BayPreMatchType)value;
            switch (type)
            {
                case BayPreMatchType.Unknown:
                    filename = "None.png";
                    break;
                // Panel shows Panel_Null.png, not the Panel.png that the scoring converter uses
                // for BayScoringType.Panel.
                case BayPreMatchType.Panel:
                    filename = "Panel_Null.png";
                    break;
                case BayPreMatchType.Cargo:
                    filename = "Cargo.png";
                    break;
                // Numeric values outside the named members get the same image as Unknown.
                default:
                    filename = "None.png";
                    break;
            }
            if (!string.IsNullOrEmpty(filename))
            {
                uri = new BitmapImage(new Uri("pack://application:,,,/RALVIDOR.GameSpecific.Module;component/Images/GamePieces/" + filename));
            }
            return uri;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
