using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Numbering starts at one; the description marks the bottom position as the default.
    /// </summary>
    public enum RealTimeScoringVerticalPositionSelectorType
    {
        [Description("[Default] Bottom of Screen")]
        RTSOnBottom = 1,

        [Description("[Flipped] Top of Screen")]
        RTSOnTop = 2
    }
}
