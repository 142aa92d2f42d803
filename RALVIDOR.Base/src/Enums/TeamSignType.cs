/*
 * Names the team sign targets, whose declared order differs from their values. Blue stations are 1
 * to 3, red stations are 4 to 6, and nothing uses 7 or 8.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum TeamSignType
    {
        [Description("Red 1")]
        Red1 = 4,

        [Description("Red 2")]
        Red2 = 5,

        [Description("Red 3")]
        Red3 = 6,

        [Description("Blue 1")]
        Blue1 = 1,

        [Description("Blue 2")]
        Blue2 = 2,

        [Description("Blue 3")]
        Blue3 = 3,

        [Description("Timer")]
        Timer = 9,

        /// <summary>
        /// From Red on, the members have no Description and run from 10 to 15. Enum.GetValues lists
        /// the members by value, so Blue1 comes first there.
        /// </summary>
        Red = 10,
        Blue = 11,
        Score = 12,
        Score_Small = 13,
        Message = 14,
        Period = 15
    }
}
