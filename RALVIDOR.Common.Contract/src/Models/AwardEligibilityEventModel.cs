using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.Models
{
    /// <summary>
    /// Describes an event for eligibility checks by its id, optional district and tournament type.
    /// </summary>
    public class AwardEligibilityEventModel
    {
        public Guid RALVIDOREventId { get; set; }
        /// <summary>
        /// Null when the event has no district.
        /// </summary>
        public Guid? RALVIDORDistrictId { get; set; }
        public TournamentType TournamentType { get; set; }
    }
}
