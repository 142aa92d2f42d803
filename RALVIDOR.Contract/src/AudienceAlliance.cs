/*
 * Audience-facing view of one alliance and its four team slots, each an optional number with a
 * short name.
 */
using System;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract {
	public class AudienceAlliance {
		public AudienceAlliance() {
		}
		public AudienceAlliance(int AllianceNumParam) {
			this.AllianceNumber = AllianceNumParam;
		}
		public int AllianceNumber { get; set; }
		public string AllianceName { get; set; }
		/// <summary>
		/// Takes the first four characters upper-cased, e.g. "Alliance 1" gives "ALLI"; shorter
		/// names are upper-cased whole, an empty name stays empty and null stays null.
		/// </summary>
		public string AllianceNameShortUC {
			get {
				if (!String.IsNullOrEmpty(this.AllianceName)) {
					return this.AllianceName.Length >= 4 ? this.AllianceName.Substring(0, 4).ToUpper() : this.AllianceName.ToUpper();
				} else {
					return this.AllianceName?.ToUpper();
				}
			}
		}
		public int? CaptainTeamNumber { get; set; }
		public string CaptainTeamNameShort { get; set; }
		public int? FirstRoundTeamNumber { get; set; }
		public string FirstRoundTeamNameShort { get; set; }
		public int? SecondRoundTeamNumber { get; set; }
		public string SecondRoundTeamNameShort { get; set; }
		public int? AlternateTeamNumber { get; set; }
		public string AlternateTeamNameShort { get; set; }		
	}
}
