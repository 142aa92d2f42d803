/*
 * Maps a BayScoringType to a game-piece bitmap for one-way WPF bindings, in the same way as the
 * pre-match converter but over the scoring states. Each call builds a new BitmapImage from a pack
 * URI into the Images/GamePieces resources of the module assembly. ConvertBack throws.
 */
using RALVIDOR.GameSpecific.S2019.Enums;
using Prism.Mvvm;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RALVIDOR.GameSpecific.Module.Converters
{
    [ValueConversion(typeof(BayScoringType), typeof (ImageSource))]
    public class BayScoringToImageUriConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource uri = null;
            string filename = null;
            // The bound value must already be a boxed BayScoringType, because a null or a string
            // makes this cast throw.
            var type = (BayScoringType)value;
            switch (type)
            {
                case BayScoringType.None:
                    filename = "None.png";
                    break;
                case BayScoringType.Panel:
                    filename = "Panel.png";
                    break;
                case BayScoringType.PanelAndCargo:
                    filename = "PanelAndCargo.png";
                    break;
                case BayScoringType.Cargo:
                    filename = "Cargo.png";
                    break;
                // Any undefined numeric value is drawn as None.png, like BayScoringType.None.
                default:
                    filename = "None.png";
                    break;
            }
            if (!string.IsNullOrEmpty(filename))
            {
                // In the pack URI the application authority is followed by the assembly name and
                // the component path, so the image must be built into this module as a resource.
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
