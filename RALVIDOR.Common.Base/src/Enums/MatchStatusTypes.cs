using System.ComponentModel;

namespace RALVIDOR.Common.Base.Enums
{
    public enum MatchStatusTypes
    {
        /// <summary>
        /// NotStarted is zero, so an unset status reads as not started.
        /// </summary>
        [Description("")]
        NotStarted,

        [Description("In Progress")]
        InProgress,

        [Description("Cancelled")]
        Cancelled,

        [Description("Aborted")]
        Aborted,

        [Description("Played")]
        Played
    }
}
