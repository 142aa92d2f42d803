/*
 * Adds to the shared hub client members the four callbacks a field monitor client handles, each
 * taking one changed payload and returning a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RALVIDOR.Common.Contract.Interfaces
{
    public interface IFieldMonitorHubClient : IHubClient
    {
        Task MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam);
        Task FieldMonitorDataChanged(IList<FieldMonitorData> dataParam);
        Task RobotVersionDataChanged(RobotVersionData dataParam);
        Task ScheduleAheadBehindChanged(string aheadBehindParam);
    }
}
