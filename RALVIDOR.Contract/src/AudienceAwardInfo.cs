/*
 * Groups what an audience award screen needs: award name and type, an optional person name, the
 * sponsor and the award's teams.
 */
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract {
    public class AudienceAwardInfo {

        public string AwardName { get; set; }
        public AwardType AwardType { get; set; }
        public string PersonName { get; set; }
        public AwardSponsor Sponsor { get; set; }
        public List<AwardTeam> AwardTeams { get; set; }

    }
}
