// Stand-in for Sync Framework's Microsoft.Synchronization.Data types that carry changes between providers as
// RALVIDOR.SyncService.Base's sync service uses them: the DbSyncContext of a change batch, the DataSet-era
// session and group metadata, and the event args of SqlSyncProvider. Plain objects: only the engine fills them.
using System;

namespace Microsoft.Synchronization.Data
{
    /// <summary>The change data of one batch; with batching on, the batch lives in the file BatchFileName.</summary>
    [Serializable]
    public class DbSyncContext
    {
        public bool IsDataBatched { get; set; }

        public bool IsLastBatch { get; set; }

        public string BatchFileName { get; set; }
    }

    public class SyncSession
    {
    }

    public class SyncGroupMetadata
    {
    }

    public enum DbConnectionFailureAction
    {
        Retry = 0,
        ThrowException = 1
    }

    public class DbConnectionFailureEventArgs : EventArgs
    {
        public int RetryCount { get; set; }

        public DbConnectionFailureAction Action { get; set; }
    }

    public class DbBatchAppliedEventArgs : EventArgs
    {
        public int CurrentBatchNumber { get; set; }

        public int TotalBatchesToApply { get; set; }
    }

    public class DbApplyChangeFailedEventArgs : EventArgs
    {
    }

    public class DbApplyingChangesEventArgs : EventArgs
    {
    }

    public class ApplyMetadataFailedEventArgs : EventArgs
    {
    }

    public class DbBatchSpooledEventArgs : EventArgs
    {
    }

    public class DbChangesAppliedEventArgs : EventArgs
    {
    }

    public class DbChangesSelectedEventArgs : EventArgs
    {
    }

    public class DbSelectingChangesEventArgs : EventArgs
    {
    }

    public class DbOutdatedEventArgs : EventArgs
    {
    }

    public class DbSyncProgressEventArgs : EventArgs
    {
    }
}
