using System;

namespace RALVIDOR.Base.WebResources.Models
{
    /// <summary>
    /// When unset, fields take their defaults: Guid.Empty for RALVIDORTeamId, 0 for TeamNumber and
    /// RookieYear, false for CmpPrequalTeam, and null for the strings.
    /// </summary>
    public class TeamBasicInfoModel
    {
        public Guid RALVIDORTeamId { get; set; }
        public int TeamNumber { get; set; }
        public string DistrictCode { get; set; }
        public string DistrictName { get; set; }
        public string TeamNameLong { get; set; }
        public string TeamNameShort { get; set; }
        public string RobotName { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Website { get; set; }
        public int RookieYear { get; set; }
        public bool CmpPrequalTeam { get; set; }
        public string SchoolName { get; set; }
        public string HomeChampionshipName { get; set; }
        public string HomeChampionshipEventCode { get; set; }
    }
}
