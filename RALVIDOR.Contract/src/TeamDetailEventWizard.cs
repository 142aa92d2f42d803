/*
 * Team record for the event wizard: Guid key and team number, short and long names, and active,
 * demo and TeamWasAddedFromUI flags. It also holds the WPA key state, an optional rookie year, and
 * a location split into city, state and country.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Contract
{
    public class TeamDetailEventWizard
    {
        public Guid RALVIDORTeamId { get; set; }

        public bool IsActive { get; set; }

        public bool TeamWasAddedFromUI { get; set; }

        public bool IsDemoTeam { get; set; }

        public int TeamNumber { get; set; }

        public string TeamName { get; set; }

        public string TeamNameLong { get; set; }

        public bool WPAKeyGenerated { get; set; }

        public WPAKeyStatusType? WPAKeyStatus { get; set; }

        public int? RookieYear { get; set; }

        public string Location { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }
    }
}
