/*
 * Maps a control panel color value to a brush for WPF bindings, and maps a brush back to a color.
 * Convert turns the bound value into a signed byte and checks it against ControlPanelColorType. It
 * then returns one of five settable brushes, or the unknown brush (black by default) for anything
 * unrecognized. ConvertBack finds which brush instance it was given and returns the matching
 * color, or CPCT_Unknown.
 */
using RALVIDOR.GameSpecific.S2021.Enums;

using System;
using System.Windows.Data;
using System.Windows.Media;

namespace RALVIDOR.GameSpecific.Module.Converters
{
  [ValueConversion(typeof(ControlPanelColorType), typeof(Brush))]
  public class ControlPanelToBrushConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // System.Convert.ToSByte accepts boxed enums and integers. A value outside -128 to 127
      // throws OverflowException instead of falling back to the unknown brush.
      var val = System.Convert.ToSByte(value);
      if (Enum.IsDefined(typeof(ControlPanelColorType), val))
      {
        switch ((ControlPanelColorType)val)
        {
          case ControlPanelColorType.CPCT_Red:
            return BrushForRed;
          case ControlPanelColorType.CPCT_Blue:
            return BrushForBlue;
          case ControlPanelColorType.CPCT_Green:
            return BrushForGreen;
          case ControlPanelColorType.CPCT_Yellow:
            return BrushForYellow;
          default:
            return BrushForUnknown;
        }
      }
      return BrushForUnknown;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Because value is typed object, == compares references here. Only the exact brush instance
      // held in a property maps back; a different brush of the same color gives CPCT_Unknown.
      if (value == BrushForRed)
        return ControlPanelColorType.CPCT_Red;
      else if (value == BrushForBlue)
        return ControlPanelColorType.CPCT_Blue;
      else if (value == BrushForGreen)
        return ControlPanelColorType.CPCT_Green;
      else if (value == BrushForYellow)
        return ControlPanelColorType.CPCT_Yellow;
      else
        return ControlPanelColorType.CPCT_Unknown;
    }

    public Brush BrushForRed
    {
        get
        {
            return _redBrush;
        }
        set
        {
            _redBrush = value;
        }
    }

    public Brush BrushForBlue
    {
    get
    {
      return _blueBrush;
    }
    set
    {
      _blueBrush = value;
    }
  }

    public Brush BrushForGreen
    {
    get
    {
      return _greenBrush;
    }
    set
    {
      _greenBrush = value;
    }
  }

    public Brush BrushForYellow
    {
    get
    {
      return _yellowBrush;
    }
    set
    {
      _yellowBrush = value;
    }
  }

    public Brush BrushForUnknown
    {
    get
    {
      return _unknownBrush;
    }
    set
    {
      _unknownBrush = value;
    }
  }

    /// <summary>
    /// These defaults apply until the public properties replace them. Undefined or unmatched colors
    /// draw with the unknown brush, black by default.
    /// </summary>
    private Brush _redBrush = Brushes.Red;
    private Brush _blueBrush = Brushes.Blue;
    private Brush _greenBrush = Brushes.Green;
    private Brush _yellowBrush = Brushes.Yellow;
    private Brush _unknownBrush = Brushes.Black;
  }
}
