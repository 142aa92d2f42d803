/*
 * Report row pairing a team's id and number with its WPA key and WPA status, both text.
 */
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class TeamListWPAViewModel
    {
        public Guid RALVIDORTeamId { get; set; }
        public int TeamNumber { get; set; }
        public string WPAKey { get; set; }
        public string WPAStatus { get; set; }
    }
}
