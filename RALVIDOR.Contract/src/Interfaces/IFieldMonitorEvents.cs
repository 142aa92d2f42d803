/*
 * Push notifications for field monitor clients, covering match status, monitor samples, robot
 * version data and the schedule ahead/behind text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFieldMonitorEvents
    {
        Task MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam);

        /// <summary>
        /// Takes a list of samples, so one call can deliver several entries at once.
        /// </summary>
        Task FieldMonitorDataChanged(IList<FieldMonitorData> dataParam);

        Task RobotVersionDataChanged(RobotVersionData dataParam);

        Task ScheduleAheadBehindChanged(string aheadBehindParam);
    }
}
