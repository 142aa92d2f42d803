/*
 * Identifies a match by level, number and play number, with the level typed as the TournamentLevel
 * enum rather than a string.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    public class MatchBasicInfoModel
    {
        public TournamentLevel tournamentLevel { get; set; }

        public int matchNumber { get; set; }

        public int playNumber { get; set; }
    }
}
