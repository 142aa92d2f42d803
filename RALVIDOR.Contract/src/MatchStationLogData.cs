/*
 * Collects the logs gathered for one alliance station in a match, implementing
 * IMatchStationLogData: robot version entries, usage lines, driver station logs with and without
 * timestamps, and RALVIDOR logs.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract
{
    public class MatchStationLogData : IMatchStationLogData
    {
        public AllianceType Alliance { get; set; }

        public StationType Station { get; set; }

        public RobotVersion[] RobotVersionData { get; set; }

        public string[] RobotUsageData { get; set; }

        public DSLog[] DSLogData { get; set; }

        public DSTimeStampedLog[] DSTimeStampedLogData { get; set; }

        public RALVIDORLog[] RALVIDORLogData { get; set; }
    }
}
