/*
 * Unattributed match key: a TournamentLevel enum plus match and play numbers.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	public class MatchBasicInfoModel
	{
		public TournamentLevel tournamentLevel { get; set; }
		public int matchNumber { get; set; }
		public int playNumber { get; set; }
	}
}
