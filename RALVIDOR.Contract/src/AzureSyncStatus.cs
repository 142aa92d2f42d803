/*
 * Sync snapshot holding a nullable last successful sync time and the pending tasks value.
 */
using RALVIDOR.Base.Enums;
using System;

namespace RALVIDOR.Contract
{
    public class AzureSyncStatus
    {
        public DateTime? LastSuccessfulSyncTime { get; set; }

        public AzureSyncTasks PendingTasks { get; set; }
    }
}
