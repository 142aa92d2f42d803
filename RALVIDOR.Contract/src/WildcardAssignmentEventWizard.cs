using System;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// RALVIDORTeamId and TeamNumber are nullable, so a wildcard slot can exist before any team is
    /// placed in it.
    /// </summary>
    public class WildcardAssignmentEventWizard
    {
        /// <summary>
        /// These event and award ids are not nullable, so an unset value reads as Guid.Empty rather
        /// than null. Test for Guid.Empty, not null.
        /// </summary>
        public Guid RALVIDOREventId { get; set; }

        public Guid RALVIDORAwardId { get; set; }

        /// <summary>
        /// The RALVIDOR TeamModel Id
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }

        /// <summary>
        /// If the Wildcard is a second wildcard
        /// </summary>
        public int Series { get; set; }

        /// <summary>
        /// Indicator as to whether the team is a wildcard
        /// </summary>
        public bool IsWildcard { get; set; }

        /// <summary>
        /// The team number of the wildcard team.
        /// </summary>
        public int? TeamNumber { get; set; }

        /// <summary>
        /// The team name
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// The  name of the award in association with the wildcard
        /// </summary>
        public string GeneratingAwardName { get; set; }

        /// <summary>
        /// The generating event  name associated with the wildcard.
        /// </summary>
        public string GeneratingEventName { get; set; }

        /// <summary>
        /// The team number of the generating team
        /// </summary>
        public int? GeneratingTeamNumber { get; set; }

        /// <summary>
        ///  Indicator as to whether the algorithm did thethinking for the user.
        /// </summary>
        public bool IsAutomatic { get; set; }

        /// <summary>
        /// Wether the wild card was from prequal.
        /// </summary>
        public bool IsFromPrequal { get; set; }
    }
}
