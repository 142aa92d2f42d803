/*
 * Declares the same get and set of a single RobotSoftwareVersions object as
 * IRobotVersionsDataService.
 */
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IRobotVersionsRepository
    {
        RobotSoftwareVersions GetRobotSoftwareVersions();
        void SetRobotSoftwareVersions(RobotSoftwareVersions versions);
    }
}
