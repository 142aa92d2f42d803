/*
 * Switches NDI off or on, with Description text for display. Disabled is 0, the default.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum NDIModeType
    {
        [Description("Disabled")]
        Disabled,

        [Description("Enabled")]
        Enabled
    }
}
