using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.Interfaces.ViewItems
{
    /// <summary>
    /// Standard view item for managing a record in the match table
    /// </summary>
    public interface IMatchModuleMatchViewItem
    {
        #region Properties
        #region Not Derived
        #region Public
        #region Get/Set
        /// <summary>
        /// Get/Set value of MatchId
        /// </summary>
        Guid MatchId { get; set; }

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
        /// Get/Set value of ActualStartTime
        /// </summary>
        DateTime? ActualStartTime { get; set; }

        /// <summary>
        /// Get/Set value of Description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Get/Set value of the match Day Number
        /// </summary>
        int? DayNumber { get; set; }

        /// <summary>
        /// Get/Set value of MatchNumber
        /// </summary>
        int MatchNumber { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberBlue1
        /// </summary>
        int TeamNumberBlue1 { get; set; }

        /// <summary>
        /// Get/set Blue1 card status
        /// </summary>
        CardStatusType CardBlue1 { get; set; }

        /// <summary>
        /// Gets/sets whether Blue1 should forefit the match
        /// </summary>
        bool IsDisqualifiedBlue1 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberBlue2
        /// </summary>
        int TeamNumberBlue2 { get; set; }

        /// <summary>
        /// Get/set Blue2 card status
        /// </summary>
        CardStatusType CardBlue2 { get; set; }

        /// <summary>
        /// Gets/sets whether Blue2 should forefit the match
        /// </summary>
        bool IsDisqualifiedBlue2 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberBlue3
        /// </summary>
        int TeamNumberBlue3 { get; set; }

        /// <summary>
        /// Get/set Blue3 card status
        /// </summary>
        CardStatusType CardBlue3 { get; set; }

        /// <summary>
        /// Gets/sets whether Blue3 should forefit the match
        /// </summary>
        bool IsDisqualifiedBlue3 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberRed1
        /// </summary>
        int TeamNumberRed1 { get; set; }

        /// <summary>
        /// Get/set Red1 card status
        /// </summary>
        CardStatusType CardRed1 { get; set; }

        /// <summary>
        /// Gets/sets whether Red1 should forefit the match
        /// </summary>
        bool IsDisqualifiedRed1 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberRed2
        /// </summary>
        int TeamNumberRed2 { get; set; }

        /// <summary>
        /// Get/set Red2 card status
        /// </summary>
        CardStatusType CardRed2 { get; set; }

        /// <summary>
        /// Gets/sets whether Red2 should forefit the match
        /// </summary>
        bool IsDisqualifiedRed2 { get; set; }

        /// <summary>
        /// Get/Set value of TeamNumberRed3
        /// </summary>
        int TeamNumberRed3 { get; set; }

        /// <summary>
        /// Get/set Red3 card status
        /// </summary>
        CardStatusType CardRed3 { get; set; }

        /// <summary>
        /// Gets/sets whether Red3 should forefit the match
        /// </summary>
        bool IsDisqualifiedRed3 { get; set; }

        /// <summary>
        /// Gets/sets Blue Auto Score value
        /// </summary>
        int BlueAutoScore { get; set; }

        /// <summary>
        /// Gets/sets Blue Penalty value
        /// </summary>
        int BluePenalty { get; set; }

        /// <summary>
        /// Gets/sets all Blue score
        /// </summary>
        int BlueScore { get; set; }

        /// <summary>
        /// Gets/sets Red Auto Score value
        /// </summary>
        int RedAutoScore { get; set; }

        /// <summary>
        /// Gets/sets Red Penalty value
        /// </summary>
        int RedPenalty { get; set; }

        /// <summary>
        /// Gets/sets all Red score
        /// </summary>
        int RedScore { get; set; }
        /// <summary>
		/// Gets/sets whether the headreferee has reviewed these scores
        /// </summary>
        bool HeadRefReview { get; set; }

        /// <summary>
        /// Gets/Sets the JSON object that is the result of scoring
        /// </summary>
        byte[] ScoreDetails { get; set; }
        #endregion
        #endregion

        #region Methods
        #region Public
        #region Method
        /// <summary>
        /// Copies values from passed in parameter to self
        /// </summary>
        /// <param name="copyParam">Instance to copy values from</param>
        void Copy(IMatchModuleMatchViewItem copyParam);
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
