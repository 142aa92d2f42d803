/*
 * Report row with one team's award eligibility: team id, number and short name, the time of the
 * last data download, whether the event is DCMP and the team a district team, and one eligibility
 * flag for each of three awards.
 */
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class AwardEligibilityViewModel
    {
        /// <summary>
        /// Nullable and named in lower camel case, unlike the other properties; null when no
        /// download time is known.
        /// </summary>
        public DateTime? lastDataDownload { get; set; }
        public Guid RALVIDORTeamId { get; set; }
        public int TeamNumber { get; set; }
        public string TeamShortName { get; set; }
        public bool IsDCMPEvent { get; set; }
        public bool IsDistrictTeam { get; set; }
        public bool IsEligible_Chairmans { get; set; }
        public bool IsEligible_EI { get; set; }
        public bool IsEligible_RAS { get; set; }
    }
}
