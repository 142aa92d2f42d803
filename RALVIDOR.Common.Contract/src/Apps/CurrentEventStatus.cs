/*
 * Reports whether an event is active, along with its code, its id and its current tournament
 * level.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.Apps
{
    public class CurrentEventStatus
    {
        public bool EventActive { get; set; }
        public string EventCode { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
    }
}
