/*
 * Holds one switch or scale reading: two plate colors, ownership, force and boost references, and
 * balanced time as seconds plus milliseconds.
 */
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018.Interfaces {
    public interface IScaleSwitchPLC {
        PlateColorType Near_Color { get; set; }

        PlateColorType Far_Color { get; set; }

        PlateReferenceType Ownership { get; set; }

        PlateReferenceType Force { get; set; }

        PlateReferenceType Boost { get; set; }

        int BalancedSec { get; set; }

        int BalancedMs { get; set; }
    }
}
