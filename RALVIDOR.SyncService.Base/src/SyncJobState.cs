/*
 * Reports a sync job's status alongside the session statistics, both plain settable properties
 * with no checks.
 */
using Microsoft.Synchronization;
using RALVIDOR.SyncService.Base.Enums;


namespace RALVIDOR.SyncService.Base
{
    public class SyncJobState
    {
        public SyncJobStatus Status { get; set; }

        public SyncSessionStatistics Statistics { get; set; }
    }
}
