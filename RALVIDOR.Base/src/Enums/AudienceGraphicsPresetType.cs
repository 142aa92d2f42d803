/*
 * Names the audience display presets, each with display text in its Description attribute. Values
 * start at 1, so a zero value matches no member.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum AudienceGraphicsPresetType
    {
        [Description("[Default] Main Display")]
        Main = 1,

        [Description("[Alternate] Web Display")]
        Web = 2,

        [Description("[Alternate] Champ Center Display")]
        ChampCenter = 3,

        [Description("[Alternate] Custom Settings")]
        Custom = 4
    }
}
