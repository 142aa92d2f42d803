using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.Models
{
    /// <summary>
    /// Describes one award for eligibility checks: its id, display name, tournament and award type,
    /// and an optional culture type.
    /// </summary>
    public class AwardEligibilityAwardModel
    {
        public Guid RALVIDORAwardId { get; set; }
        public TournamentType TournamentType { get; set; }
        public AwardType AwardType { get; set; }
        /// <summary>
        /// Nullable, so an award can carry no culture type at all.
        /// </summary>
        public AwardCultureType? CultureType { get; set; }
        public string AwardName { get; set; }
    }
}
