using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Unknown (0) is unset; the positions start at one. The description marks the bottom position as the default.
    /// </summary>
    public enum RealTimeScoringVerticalPositionSelectorType
    {
        Unknown = 0,

        [Description("[Default] Bottom of Screen")]
        RTSOnBottom = 1,

        [Description("[Flipped] Top of Screen")]
        RTSOnTop = 2,

        [Description("Centered")]
        CenteredDisplay = 3
    }
}
