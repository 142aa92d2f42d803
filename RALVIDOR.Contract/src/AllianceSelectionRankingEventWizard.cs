/*
 * Pairs a rank with a team number as plain data.
 */
namespace RALVIDOR.Contract {
	public class AllianceSelectionRankingEventWizard {
		public int Rank { get; set; }
		public int TeamNumber { get; set; }		
	}
}
