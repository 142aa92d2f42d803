// Stand-in for Sync Framework's core Microsoft.Synchronization (knowledge, change batches, id formats, session
// statistics and callbacks) as RALVIDOR.SyncService.Base's sync service uses it: plain objects; reading or
// writing knowledge in the engine's binary form needs the Sync Framework engine and throws NotSupportedException.
using System;
using Microsoft.Synchronization.Data;

namespace Microsoft.Synchronization
{
    public enum SyncProviderPosition
    {
        Local = 1,
        Remote = 2
    }

    public enum ConflictResolutionPolicy
    {
        ApplicationDefined = 0
    }

    /// <summary>The length of one kind of sync id.</summary>
    [Serializable]
    public class SyncIdFormat
    {
        public bool IsVariableLength { get; set; }

        public int Length { get; set; }
    }

    /// <summary>The id formats of a provider: change units, replicas and items.</summary>
    [Serializable]
    public class SyncIdFormatGroup
    {
        public SyncIdFormat ChangeUnitIdFormat { get; } = new SyncIdFormat();

        public SyncIdFormat ReplicaIdFormat { get; } = new SyncIdFormat();

        public SyncIdFormat ItemIdFormat { get; } = new SyncIdFormat();
    }

    /// <summary>What a replica knows of the changes made; its binary form is the engine's.</summary>
    [Serializable]
    public class SyncKnowledge
    {
        public byte[] Serialize() => throw SyncEngine.Missing("SyncKnowledge.Serialize");

        public static SyncKnowledge Deserialize(SyncIdFormatGroup idFormats, byte[] data) => throw SyncEngine.Missing("SyncKnowledge.Deserialize");
    }

    [Serializable]
    public class ForgottenKnowledge : SyncKnowledge
    {
    }

    /// <summary>One batch of changes; the last batch of a session is marked by SetLastBatch.</summary>
    [Serializable]
    public class ChangeBatch
    {
        public ChangeBatch(SyncIdFormatGroup idFormats, SyncKnowledge destinationKnowledge, ForgottenKnowledge forgottenKnowledge)
        {
        }

        public bool IsLastBatch { get; private set; }

        public void SetLastBatch() => IsLastBatch = true;
    }

    public class SyncSessionStatistics
    {
        public uint ChangesApplied { get; set; }

        public uint ChangesFailed { get; set; }
    }

    public class SyncSessionContext
    {
    }

    public class FullEnumerationNeededEventArgs : EventArgs
    {
    }

    public class ItemChangeSkippedEventArgs : EventArgs
    {
    }

    public class ItemChangingEventArgs : EventArgs
    {
    }

    public class ItemConflictingEventArgs : EventArgs
    {
    }

    public class ItemConstraintEventArgs : EventArgs
    {
    }

    public class SyncStagedProgressEventArgs : EventArgs
    {
    }

    /// <summary>The events a provider raises while it applies changes.</summary>
    public class SyncCallbacks
    {
        public event EventHandler<FullEnumerationNeededEventArgs> FullEnumerationNeeded;

        public event EventHandler<ItemChangeSkippedEventArgs> ItemChangeSkipped;

        public event EventHandler<ItemChangingEventArgs> ItemChanging;

        public event EventHandler<ItemConflictingEventArgs> ItemConflicting;

        public event EventHandler<ItemConstraintEventArgs> ItemConstraint;

        public event EventHandler<SyncStagedProgressEventArgs> ProgressChanged;
    }
}
