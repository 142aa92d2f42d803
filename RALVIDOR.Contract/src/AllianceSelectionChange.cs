/*
 * One alliance-selection edit: alliance number, participant slot, and an optional team number.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract {
	public class AllianceSelectionChange {
		public int AllianceNumber { get; set; }
		public AllianceParticipantType AllianceParticipant { get; set; }
		public int? TeamNumber { get; set; }		
	}
}
