/*
 * Declares the same match-log event and robot usage lookups as IMatchLogsDataService, with
 * identical signatures.
 */
using System;
using System.Collections.Generic;

using RALVIDOR.Base.ApiResources.Models;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IMatchLogsRepository
    {
        EventSelectedDataModel GetEvent(Guid ralvidorEventIdParam);
        IEnumerable<EventSelectorModel> GetEvents();
        IEnumerable<RobotUsageDataModel> GetRobotUsageData(int season, Guid ralvidorEventIdParam);
    }
}
