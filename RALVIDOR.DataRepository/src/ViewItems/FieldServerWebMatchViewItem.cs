/*
 * Holds one scheduled match as a flat record: match and event identifiers, tournament level,
 * planned and actual start times, description, day, match and play numbers, and three optional
 * team numbers each for blue and red. Clone passes this instance to the protected copy
 * constructor, which calls Copy to assign all fifteen properties from the source.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using System;

namespace RALVIDOR.DataRepository.ViewItems
{
    public class FieldServerWebMatchViewItem : IFieldServerWebMatchViewItem
    {
        #region Constructors

        public FieldServerWebMatchViewItem()
        {
        }

        /// <summary>
        /// Protected so that duplication from outside goes through Clone; derived classes can still
        /// reuse it.
        /// </summary>
        protected FieldServerWebMatchViewItem(FieldServerWebMatchViewItem copyParam)
        {
            Copy(copyParam);
        }
        #endregion

        #region Properties
        public Guid RALVIDORMatchId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime ActualStartTime { get; set; }
        public string Description { get; set; }
        public int DayNumber { get; set; }
        public int MatchNumber { get; set; }
        public int PlayNumber { get; set; }
        /// <summary>
        /// A null here means no team number is set for that slot, and Copy keeps the null.
        /// </summary>
        public int? TeamNumberBlue1 { get; set; }
        public int? TeamNumberBlue2 { get; set; }
        public int? TeamNumberBlue3 { get; set; }
        public int? TeamNumberRed1 { get; set; }
        public int? TeamNumberRed2 { get; set; }
        public int? TeamNumberRed3 { get; set; }
        #endregion

        #region MethodsPublic
        public FieldServerWebMatchViewItem Clone()
        {
            return new FieldServerWebMatchViewItem(this);
        }

        /// <summary>
        /// Description is a string, so sharing its reference with the source is harmless because
        /// strings are immutable. All other members are value types, so the copy is fully
        /// independent. A null copyParam throws on the first read.
        /// </summary>
        public void Copy(FieldServerWebMatchViewItem copyParam)
        {
            RALVIDORMatchId = copyParam.RALVIDORMatchId;
            TournamentLevel = copyParam.TournamentLevel;
            RALVIDOREventId = copyParam.RALVIDOREventId;
            StartTime = copyParam.StartTime;
            ActualStartTime = copyParam.ActualStartTime;
            Description = copyParam.Description;
            DayNumber = copyParam.DayNumber;
            MatchNumber = copyParam.MatchNumber;
            PlayNumber = copyParam.PlayNumber;
            TeamNumberBlue1 = copyParam.TeamNumberBlue1;
            TeamNumberBlue2 = copyParam.TeamNumberBlue2;
            TeamNumberBlue3 = copyParam.TeamNumberBlue3;
            TeamNumberRed1 = copyParam.TeamNumberRed1;
            TeamNumberRed2 = copyParam.TeamNumberRed2;
            TeamNumberRed3 = copyParam.TeamNumberRed3;
        }
        #endregion
    }
}
