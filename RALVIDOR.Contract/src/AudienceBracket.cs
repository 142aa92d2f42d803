/*
 * Describes a playoff bracket for the audience: all alliances, four integer lists named per
 * bracket stage, and the current sublevel.
 */
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract {
	public class AudienceBracket {		
		public List<AudienceAlliance> Alliances { get; set; }
		public List<int> AlliancesInOF { get; set; }
		public List<int> AlliancesInQF { get; set; }
		public List<int> AlliancesInSF { get; set; }
		public List<int> AlliancesInF { get; set; }
		public PlayoffSublevel CurrentSublevel { get; set; }
	}
}
