/*
 * Sound cues numbered 1 to 14, each with Description text for display. Zero matches no member.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum SoundInfoEnums
    {
        [Description("Start (Charge)")]
        Start = 1,

        [Description("Restart (Three Bells)")]
        Restart = 2,

        [Description("End (Buzzer)")]
        End = 3,

        /// <summary>
        /// Descriptions can differ from the names here. Timer1 is described as the 30 second
        /// warning and Timer2 as the 20 second one.
        /// </summary>
        [Description("30 Second Warning")]
        Timer1 = 4,

        [Description("20 Second Warning")]
        Timer2 = 5,

        /// <summary>
        /// Pause is described as the abort foghorn, and Loopz below it as the test melody.
        /// </summary>
        [Description("Abort (Foghorn)")]
        Pause = 6,

        [Description("Match Results (Swoosh)")]
        MatchResults = 7,

        [Description("Test Melody")]
        Loopz = 8,

        [Description("Ping Response")]
        PingResponse = 9,

        [Description("SILENCE!")]
        Silent = 10,

        [Description("1 Minute Timeout Warning")]
        TimeOutWarning1 = 11,

        [Description("Logo")]
        RALVIDORLogo = 12,

        [Description("Fanfare")]
        Fanfare = 13,

        [Description("Welcome")]
        WELCOME = 14
    }
}
