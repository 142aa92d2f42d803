/*
 * Holds one schedule entry. It carries schedule and event identifiers, the tournament level, an
 * optional start time, day and field type, a description and the match number. It also has
 * optional team numbers for three blue and three red slots, optional final scores for each side
 * and a match status. Clone passes this instance to the protected copy constructor, which calls
 * Copy to assign all seventeen properties.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using System;

namespace RALVIDOR.DataRepository.ViewItems
{
    public class MatchModuleScheduleViewItem : IMatchModuleScheduleViewItem
    {
        #region Constructors
        public MatchModuleScheduleViewItem()
        {
        }

        /// <summary>
        /// Protected so that outside code duplicates through Clone; subclasses can chain to it.
        /// </summary>
        protected MatchModuleScheduleViewItem(MatchModuleScheduleViewItem copyParam)
        {
            Copy(copyParam);
        }
        #endregion

        #region Properties
        public Guid ScheduleDetailId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public DateTime? StartTime { get; set; }
        public string Description { get; set; }
        public int? DayNumber { get; set; }
        public FieldTypes? FieldType { get; set; }
        public int MatchNumber { get; set; }
        public int? TeamNumberBlue1 { get; set; }
        public int? TeamNumberBlue2 { get; set; }
        public int? TeamNumberBlue3 { get; set; }
        public int? TeamNumberRed1 { get; set; }
        public int? TeamNumberRed2 { get; set; }
        public int? TeamNumberRed3 { get; set; }
        /// <summary>
        /// A null final score stays distinct from a real score of 0, and Copy carries the null
        /// across unchanged.
        /// </summary>
        public int? FinalScoreBlue { get; set; }
        public int? FinalScoreRed { get; set; }
        /// <summary>
        /// MatchStatus is not nullable, so a new instance starts at the enum's zero value.
        /// </summary>
        public MatchStatusTypes MatchStatus { get; set; }
        #endregion

        #region MethodsPublic
        public MatchModuleScheduleViewItem Clone()
        {
            return new MatchModuleScheduleViewItem(this);
        }

        /// <summary>
        /// Unlike MatchModuleMatchViewItem.Copy, this takes the concrete type, so only this class
        /// or a subclass can be the source. A null copyParam throws NullReferenceException on the
        /// first read.
        /// </summary>
        public void Copy(MatchModuleScheduleViewItem copyParam)
        {
            ScheduleDetailId = copyParam.ScheduleDetailId;
            TournamentLevel = copyParam.TournamentLevel;
            RALVIDOREventId = copyParam.RALVIDOREventId;
            StartTime = copyParam.StartTime;
            Description = copyParam.Description;
            DayNumber = copyParam.DayNumber;
            FieldType = copyParam.FieldType;
            MatchNumber = copyParam.MatchNumber;
            TeamNumberBlue1 = copyParam.TeamNumberBlue1;
            TeamNumberBlue2 = copyParam.TeamNumberBlue2;
            TeamNumberBlue3 = copyParam.TeamNumberBlue3;
            TeamNumberRed1 = copyParam.TeamNumberRed1;
            TeamNumberRed2 = copyParam.TeamNumberRed2;
            TeamNumberRed3 = copyParam.TeamNumberRed3;
            FinalScoreBlue = copyParam.FinalScoreBlue;
            FinalScoreRed = copyParam.FinalScoreRed;
            MatchStatus = copyParam.MatchStatus;
        }
        #endregion
    }
}
