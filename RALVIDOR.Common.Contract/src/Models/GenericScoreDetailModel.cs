/*
 * Carries one match's level and number with red and blue totals, penalties and auto scores, plus
 * score details as raw bytes.
 */
namespace RALVIDOR.Common.Contract.Models
{
    public class GenericScoreDetailModel
    {
        public RALVIDOR.Common.Base.Enums.TournamentLevel matchLevel { get; set; }
        public int matchNumber { get; set; }
        public int redScore { get; set; }
        public int blueScore { get; set; }
        public int redPenalty { get; set; }
        public int bluePenalty { get; set; }
        public int redAutoScore { get; set; }
        public int blueAutoScore { get; set; }
        public byte[] scoreDetails { get; set; }
    }
}
