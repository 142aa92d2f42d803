/*
 * Links an award to the event and team it has been assigned to, identified only by their Guid ids.
 */
using System;

namespace RALVIDOR.Common.Contract.Models
{
    public class AwardEligibilityAwardAssignmentModel
    {
        public Guid RALVIDORAwardId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORTeamId { get; set; }
    }
}
