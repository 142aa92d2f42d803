using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.Interfaces.ViewItems
{
    /// <summary>
    /// Standard view item for managing a record in the schedule table
    /// </summary>
    public interface IMatchModuleScheduleViewItem
    {
        #region Properties
        #region Not Derived
        #region Public
        #region Get/Set
        /// <summary>
        /// Get/Set value of ScheduleDetailId
        /// </summary>
        Guid ScheduleDetailId { get; set; }

        /// <summary>
        /// Get/Set value of TournamentLevel
        /// </summary>
        TournamentLevel TournamentLevel { get; set; }
        /// <summary>
        /// Get/Set value of RALVIDOREventId
        /// </summary>
        Guid RALVIDOREventId { get; set; }

        /// <summary>
        /// Get/Set value of StartTime
        /// </summary>
        DateTime? StartTime { get; set; }

        /// <summary>
        /// Get/Set value of Description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Get/Set value of Day
        /// </summary>
        int? DayNumber { get; set; }

        /// <summary>
        /// Get/Set value of FieldType
        /// </summary>
        FieldTypes? FieldType { get; set; }

        /// <summary>
        /// Get/Set value of MatchNumber
        /// </summary>
        int MatchNumber { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberBlue1
        /// </summary>
        int? TeamNumberBlue1 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberBlue2
        /// </summary>
        int? TeamNumberBlue2 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberBlue3
        /// </summary>
        int? TeamNumberBlue3 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberRed1
        /// </summary>
        int? TeamNumberRed1 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberRed2
        /// </summary>
        int? TeamNumberRed2 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberRed3
        /// </summary>
        int? TeamNumberRed3 { get; set; }
        /// <summary>
        /// Get/set the final score for red as stored by the increment alliance scoring
        /// </summary>
        int? FinalScoreRed { get; set; }

        /// <summary>
        /// Get/set the final score for blue as stored by the incremental alliance scoring
        /// </summary>
        int? FinalScoreBlue { get; set; }

        /// <summary>
        /// Get/set the match status
        /// </summary>
        MatchStatusTypes MatchStatus { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
