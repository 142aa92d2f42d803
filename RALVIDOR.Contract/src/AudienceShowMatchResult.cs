/*
 * Identifies a match result to show by number and tournament level, flagging reposts.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract {
	public class AudienceShowMatchResult {
		public int MatchNumber { get; set; }
		public TournamentLevel TournamentLevel { get; set; }
		public bool IsRepost { get; set; }		
	}
}
