/*
 * Sets the team sign time format. totalSeconds is 0 and the default, and None (2) has no
 * Description.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum TeamSignTimeFormat
    {
        [Description("Seconds")]
        totalSeconds = 0,

        [Description("Minutes:Seconds")]
        minutesSeconds = 1,

        None = 2,
    }
}
