/*
 * Holds one played match. It carries identifiers, a schedule link, the start time and six team
 * numbers, three blue and three red, each with a card status and a disqualification flag. It also
 * has auto score, penalty and total score for each side, a HeadRefReview flag and raw score detail
 * bytes. Clone passes this instance to the protected copy constructor, which calls Copy. Copy
 * takes the interface type, so it can also fill this object from any other
 * IMatchModuleMatchViewItem implementation. All thirty-four properties are assigned.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using System;

namespace RALVIDOR.DataRepository.ViewItems
{
    public class MatchModuleMatchViewItem : IMatchModuleMatchViewItem
    {
        #region Constructors
        public MatchModuleMatchViewItem()
        {
        }

        /// <summary>
        /// The concrete parameter converts implicitly to the interface type that Copy accepts.
        /// </summary>
        protected MatchModuleMatchViewItem(MatchModuleMatchViewItem copyParam)
        {
            Copy(copyParam);
        }
        #endregion

        #region Properties
        public Guid MatchId { get; set; }
        public Guid ScheduleDetailId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public DateTime? ActualStartTime { get; set; }
        public string Description { get; set; }
        public int? DayNumber { get; set; }
        public int MatchNumber { get; set; }
        /// <summary>
        /// Team numbers are plain ints, so a new instance starts each slot at 0; unlike the
        /// schedule view, there is no null for an unset slot.
        /// </summary>
        public int TeamNumberBlue1 { get; set; }
        public CardStatusType CardBlue1 { get; set; }
        public bool IsDisqualifiedBlue1 { get; set; }
        public int TeamNumberBlue2 { get; set; }
        public CardStatusType CardBlue2 { get; set; }
        public bool IsDisqualifiedBlue2 { get; set; }
        public int TeamNumberBlue3 { get; set; }
        public CardStatusType CardBlue3 { get; set; }
        public bool IsDisqualifiedBlue3 { get; set; }
        public int TeamNumberRed1 { get; set; }
        public CardStatusType CardRed1 { get; set; }
        public bool IsDisqualifiedRed1 { get; set; }
        public int TeamNumberRed2 { get; set; }
        public CardStatusType CardRed2 { get; set; }
        public bool IsDisqualifiedRed2 { get; set; }
        public int TeamNumberRed3 { get; set; }
        public CardStatusType CardRed3 { get; set; }
        public bool IsDisqualifiedRed3 { get; set; }
        public int BlueAutoScore { get; set; }
        public int BluePenalty { get; set; }
        public int BlueScore { get; set; }
        public int RedAutoScore { get; set; }
        public int RedPenalty { get; set; }
        public int RedScore { get; set; }
        public bool HeadRefReview { get; set; }
        /// <summary>
        /// Copy passes on only the array reference, so a clone and its source share the same bytes.
        /// Writing into one array shows in the other, while assigning a new array to either does
        /// not.
        /// </summary>
        public byte[] ScoreDetails { get; set; }
        #endregion

        #region MethodsPublic
        public MatchModuleMatchViewItem Clone()
        {
            return new MatchModuleMatchViewItem(this);
        }

        /// <summary>
        /// The assignment order differs from the declaration order, but each line is independent,
        /// so the order has no effect. A null copyParam throws NullReferenceException on the first
        /// read.
        /// </summary>
        public void Copy(IMatchModuleMatchViewItem copyParam)
        {
            MatchId = copyParam.MatchId;
            ScheduleDetailId = copyParam.ScheduleDetailId;
            TournamentLevel = copyParam.TournamentLevel;
            RALVIDOREventId = copyParam.RALVIDOREventId;
            ActualStartTime = copyParam.ActualStartTime;
            Description = copyParam.Description;
            DayNumber = copyParam.DayNumber;
            MatchNumber = copyParam.MatchNumber;
            TeamNumberBlue1 = copyParam.TeamNumberBlue1;
            TeamNumberBlue2 = copyParam.TeamNumberBlue2;
            TeamNumberBlue3 = copyParam.TeamNumberBlue3;
            TeamNumberRed1 = copyParam.TeamNumberRed1;
            TeamNumberRed2 = copyParam.TeamNumberRed2;
            TeamNumberRed3 = copyParam.TeamNumberRed3;
            CardBlue1 = copyParam.CardBlue1;
            CardBlue2 = copyParam.CardBlue2;
            CardBlue3 = copyParam.CardBlue3;
            CardRed1 = copyParam.CardRed1;
            CardRed2 = copyParam.CardRed2;
            CardRed3 = copyParam.CardRed3;
            IsDisqualifiedBlue1 = copyParam.IsDisqualifiedBlue1;
            IsDisqualifiedBlue2 = copyParam.IsDisqualifiedBlue2;
            IsDisqualifiedBlue3 = copyParam.IsDisqualifiedBlue3;
            IsDisqualifiedRed1 = copyParam.IsDisqualifiedRed1;
            IsDisqualifiedRed2 = copyParam.IsDisqualifiedRed2;
            IsDisqualifiedRed3 = copyParam.IsDisqualifiedRed3;
            BlueAutoScore = copyParam.BlueAutoScore;
            RedAutoScore = copyParam.RedAutoScore;
            BluePenalty = copyParam.BluePenalty;
            RedPenalty = copyParam.RedPenalty;
            BlueScore = copyParam.BlueScore;
            RedScore = copyParam.RedScore;
            HeadRefReview = copyParam.HeadRefReview;
            ScoreDetails = copyParam.ScoreDetails;
        }
        #endregion
    }
}
