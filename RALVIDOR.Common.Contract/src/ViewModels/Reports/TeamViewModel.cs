/*
 * Report row for a team: ids, number, district code, short name, location, optional rookie year
 * and robot name.
 */
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class TeamViewModel
    {
        public Guid RALVIDORTeamId { get; set; }
        /// <summary>
        /// Null when the team has no district; DistrictCode is held as separate text.
        /// </summary>
        public Guid? RALVIDORDistrictId { get; set; }
        public int TeamNumber { get; set; }
        public string DistrictCode { get; set; }
        public string ShortName { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public int? RookieYear { get; set; }
        public string RobotName { get; set; }
    }
}
