/*
 * Describes one team's view of a match for district rankings and derives win, loss, the team's own
 * score and whether the match counts.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.Models
{
    public class DistrictRankingMatchModel
    {
        public bool TeamPlayedInMatch { get; set; }
        public TournamentLevel Level { get; set; }
        public int MatchNumber { get; set; }
        public DateTime? StartTime { get; set; }
        public PlayoffSublevel? PlayoffSublevel { get; set; }
        public AllianceType? Alliance { get; set; }
        public Guid? RALVIDORMatchId { get; set; }
        public bool IsSurrogate { get; set; }
        public bool IsDQ { get; set; }
        public CardStatusType? Card { get; set; }
        public int ScoreRed { get; set; }
        public int ScoreBlue { get; set; }

        public bool WonMatch
        {
            // With a null Alliance both tests fail, so WonMatch is false whatever the scores are.
            get { return (Alliance == AllianceType.Blue && ScoreBlue > ScoreRed) || (Alliance == AllianceType.Red && ScoreRed > ScoreBlue); }
        }

        public bool LostMatch
        {
            // A tie is neither won nor lost; for example, Red 50 and Blue 50 give false. With no
            // alliance and unequal scores, this returns true.
            get { return !WonMatch && ScoreBlue != ScoreRed; }
        }

        public int TeamMatchScore
        { 
            get
            {
                switch(Alliance)
                {
                    case AllianceType.Red: return ScoreRed;
                    case AllianceType.Blue: return ScoreBlue;
                    // A null Alliance, or any value other than Red or Blue, yields 0.
                    default: return 0;
                }
            } 
        }

        public bool MatchCountsForDistrictRankings
        {
            // All four conditions must hold. For example, a yellow card still counts, but a red
            // card, a DQ or a surrogate appearance does not.
            get { return !IsDQ && !IsSurrogate && Card != CardStatusType.Red && TeamPlayedInMatch; }
        }
    }
}
