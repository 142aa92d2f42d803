/*
 * Describes a team for eligibility checks: its id, number, optional district and rookie year, and
 * whether it is competing.
 */
using System;

namespace RALVIDOR.Common.Contract.Models
{
    public class AwardEligibilityTeamModel
    {
        public Guid RALVIDORTeamId { get; set; }
        public Guid? RALVIDORDistrictId { get; set; }
        public int TeamNumber { get; set; }
        public int? RookieYear { get; set; }
        /// <summary>
        /// Defaults to true, so a team built without setting this counts as competing.
        /// </summary>
        public bool IsCompeting { get; set; } = true;
    }
}
