/*
 * A plain class with no serialization attributes for one usage record. Each record is keyed by
 * event, level, match, play, team, alliance and station, and carries a timestamp, a record number
 * and the raw usage text. Level names its enum through the Common namespace.
 */
using System;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Base.ApiResources.Models
{
    public class RobotUsageDataModel
    {
        public string EventDescription { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public RALVIDOR.Common.Base.Enums.TournamentLevel Level { get; set; }
        public int MatchNumber { get; set; }
        public int PlayNumber { get; set; }
        public int TeamNumber { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public DateTime TimeStamp { get; set; }
        public int RecordNumber { get; set; }
        public string UsageData { get; set; }
    }
}
