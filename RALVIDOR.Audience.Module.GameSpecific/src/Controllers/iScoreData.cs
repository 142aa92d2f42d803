/*
 * Holds one snapshot of match state for display: the match time, the blue and red scoring elements
 * and scores, and the visibility of the review indicator.
 */
using RALVIDOR.GameSpecific.S2022;
using System.Windows;

namespace RALVIDOR.Audience.Module.GameSpecific.Controllers
{

    public class iScoreData
    {
        public ushort CurrentMatchTime { get; set; }
        public ScoringElementChangedData BlueScoringElements { get; set; }
        public ScoringElementChangedData RedScoringElements { get; set; }

        public ScoreChangedData BlueScore { get; set; }
        public ScoreChangedData RedScore { get; set; }
        public Visibility RefUnderReviewVisibility { get; set; }
    }
}
