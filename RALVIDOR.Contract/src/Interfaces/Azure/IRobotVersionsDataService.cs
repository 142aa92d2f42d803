/*
 * Declares reading and replacing the robot software versions as one RobotSoftwareVersions object.
 */
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IRobotVersionsDataService
    {
        RobotSoftwareVersions GetRobotSoftwareVersions();
        void SetRobotSoftwareVersions(RobotSoftwareVersions versions);
    }
}
