using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Per-station log bundle for one alliance and station.
    /// </summary>
    public interface IMatchStationLogData
    {
        AllianceType Alliance { get; }

        StationType Station { get; }

        /// <summary>
        /// Raw Version in AA.BB.CC.DDDD format
        /// First two digits of AA is major game version
        /// Last two digits of AA is team released robot code version
        /// BB is the TTP year version
        /// CC is the RALVIDOR (DS) software version.
        /// DDDD is the build number from the platform.
        ///
        /// Example 17-1-0-0000 would be 17.01.00.0000
        /// Major version 17, 
        /// Team Release Version 01
        /// TTP Version 2017
        /// RALVIDOR (DS Version) 0
        /// Build 0000
        /// 
        /// This array then displays the version history of this team
        /// 
        /// </summary>
        RobotVersion[] RobotVersionData { get; }

        /// <summary>
        /// This array contains the log of whatever time the RALVIDOR police
        /// do a robot event
        /// </summary>
        string[] RobotUsageData { get; }

        /// <summary>
        /// Raw data obtained from the Driver Station while a match is being played
        /// </summary>
        DSLog[] DSLogData { get; }

        /// <summary>
        /// Same thing but timestamped
        /// </summary>
        DSTimeStampedLog[] DSTimeStampedLogData { get; }

        /// <summary>
        /// Logs the state of the robot from the Field Management System (RALVIDOR)
        /// Perspectives
        /// </summary>
        RALVIDORLog[] RALVIDORLogData { get; }

    }
}
