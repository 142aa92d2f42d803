/*
 * Holds one match row for a review list: identifiers, schedule details, the team number, card
 * status and disqualification flag for each of the three red and three blue stations, and the
 * final scores. All settable properties raise change notification through SetProperty. Assigning
 * Scores is the only path that fills MostRecentScoreDetail; it picks the latest record by
 * timestamp and copies that record's alliance totals into RedFinalScore and BlueFinalScore, so any
 * final score set earlier is overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.GameSpecific.S2022;
using Prism.Mvvm;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class MatchReviewDetailViewModel : BindableBase
    {
        
        /// <summary>
        /// Each new instance gets a fresh, distinct id here, so the value is not Guid.Empty before
        /// a caller assigns the stored id.
        /// </summary>
        private Guid matchId = Guid.NewGuid();
        public Guid MatchId
        {
            get { return matchId; }
            set { this.SetProperty(ref matchId, value); }
        }

        /// <summary>
        /// Also given a fresh id at construction, independent of MatchId.
        /// </summary>
        private Guid scheduleDetailId = Guid.NewGuid();
        public Guid ScheduleDetailId
        {
            get { return scheduleDetailId; }
            set { this.SetProperty(ref scheduleDetailId, value); }
        }

        private TournamentLevel tournamentLevel;
        public TournamentLevel TournamentLevel
        {
            get { return tournamentLevel; }
            set { this.SetProperty(ref tournamentLevel, value); }
        }

        private Guid ralvidorEventId;
        public Guid RALVIDOREventId
        {
            get { return ralvidorEventId; }
            set { this.SetProperty(ref ralvidorEventId, value); }
        }

        private DateTime? actualStartTime;
        public DateTime? ActualStartTime
        {
            get { return actualStartTime; }
            set { this.SetProperty(ref actualStartTime, value); }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { this.SetProperty(ref description, value); }
        }

        private int? dayNumber;
        public int? DayNumber
        {
            get { return dayNumber; }
            set { this.SetProperty(ref dayNumber, value); }
        }

        private int matchNumber;
        public int MatchNumber
        {
            get { return matchNumber; }
            set { this.SetProperty(ref matchNumber, value); }
        }

        /// <summary>
        /// The three station groups per alliance repeat one pattern of team number, card status and
        /// disqualification flag, each an independent value with no cross-checks between them.
        /// </summary>
        private int teamNumberBlue1;
        public int TeamNumberBlue1
        {
            get { return teamNumberBlue1; }
            set { this.SetProperty(ref teamNumberBlue1, value); }
        }

        private CardStatusType cardBlue1;
        public CardStatusType CardBlue1
        {
            get { return cardBlue1; }
            set { this.SetProperty(ref cardBlue1, value); }
        }

        private bool isDisqualifiedBlue1;
        public bool IsDisqualifiedBlue1
        {
            get { return isDisqualifiedBlue1; }
            set { this.SetProperty(ref isDisqualifiedBlue1, value); }
        }

        private int teamNumberBlue2;
        public int TeamNumberBlue2
        {
            get { return teamNumberBlue2; }
            set { this.SetProperty(ref teamNumberBlue2, value); }
        }

        private CardStatusType cardBlue2;
        public CardStatusType CardBlue2
        {
            get { return cardBlue2; }
            set { this.SetProperty(ref cardBlue2, value); }
        }

        private bool isDisqualifiedBlue2;
        public bool IsDisqualifiedBlue2
        {
            get { return isDisqualifiedBlue2; }
            set { this.SetProperty(ref isDisqualifiedBlue2, value); }
        }

        private int teamNumberBlue3;
        public int TeamNumberBlue3
        {
            get { return teamNumberBlue3; }
            set { this.SetProperty(ref teamNumberBlue3, value); }
        }

        private CardStatusType cardBlue3;
        public CardStatusType CardBlue3
        {
            get { return cardBlue3; }
            set { this.SetProperty(ref cardBlue3, value); }
        }

        private bool isDisqualifiedBlue3;
        public bool IsDisqualifiedBlue3
        {
            get { return isDisqualifiedBlue3; }
            set { this.SetProperty(ref isDisqualifiedBlue3, value); }
        }

        private int teamNumberRed1;
        public int TeamNumberRed1
        {
            get { return teamNumberRed1; }
            set { this.SetProperty(ref teamNumberRed1, value); }
        }

        private CardStatusType cardRed1;
        public CardStatusType CardRed1
        {
            get { return cardRed1; }
            set { this.SetProperty(ref cardRed1, value); }
        }

        private bool isDisqualifiedRed1;
        public bool IsDisqualifiedRed1
        {
            get { return isDisqualifiedRed1; }
            set { this.SetProperty(ref isDisqualifiedRed1, value); }
        }

        private int teamNumberRed2;
        public int TeamNumberRed2
        {
            get { return teamNumberRed2; }
            set { this.SetProperty(ref teamNumberRed2, value); }
        }

        private CardStatusType cardRed2;
        public CardStatusType CardRed2
        {
            get { return cardRed2; }
            set { this.SetProperty(ref cardRed2, value); }
        }

        private bool isDisqualifiedRed2;
        public bool IsDisqualifiedRed2
        {
            get { return isDisqualifiedRed2; }
            set { this.SetProperty(ref isDisqualifiedRed2, value); }
        }

        private int teamNumberRed3;
        public int TeamNumberRed3
        {
            get { return teamNumberRed3; }
            set { this.SetProperty(ref teamNumberRed3, value); }
        }

        private CardStatusType cardRed3;
        public CardStatusType CardRed3
        {
            get { return cardRed3; }
            set { this.SetProperty(ref cardRed3, value); }
        }

        private bool isDisqualifiedRed3;
        public bool IsDisqualifiedRed3
        {
            get { return isDisqualifiedRed3; }
            set { this.SetProperty(ref isDisqualifiedRed3, value); }
        }

        /// <summary>
        /// Public setters exist, but the Scores setter replaces both final scores whenever it runs,
        /// so direct writes last only until the next Scores assignment.
        /// </summary>
        private int redFinalScore;
        public int RedFinalScore
        {
            get { return redFinalScore; }
            set { this.SetProperty(ref redFinalScore, value);}
        }

        private int blueFinalScore;
        public int BlueFinalScore
        {
            get { return blueFinalScore; }
            set { this.SetProperty(ref blueFinalScore, value); }
        }

        /// <summary>
        /// Each record pairs a Timestamp with a MatchScore detail; the order of records in the list
        /// matters only when timestamps tie.
        /// </summary>
        private List<ScoreRecordGeneric<MatchScore>> scores;
        public List<ScoreRecordGeneric<MatchScore>> Scores
        {
            get { return scores; }
            set
            {
                // The field is updated first so the lines below read the new list; the
                // recomputation runs even when the same list is assigned again and SetProperty
                // raises no notification.
                this.SetProperty(ref scores, value);
                
                // Set out the mostRecentScoreDetail
                mostRecentScoreDetail = scores.OrderBy(x => x.Timestamp).Last().ScoreDetail;

                // Both finals come from the same record, so the red and blue totals always
                // describe one score snapshot.
                BlueFinalScore = mostRecentScoreDetail.BlueAllianceScore.TotalPoints;
                RedFinalScore = mostRecentScoreDetail.RedAllianceScore.TotalPoints;
            }
        }

        private MatchScore mostRecentScoreDetail;
        /// <summary>
        /// Read-only view of the field filled by the Scores setter; it stays null until Scores is
        /// first assigned and raises no change notification of its own.
        /// </summary>
        public MatchScore MostRecentScoreDetail => mostRecentScoreDetail;
    }
}
