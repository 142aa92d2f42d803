namespace RALVIDOR.Common.Base.Enums
{
    public enum SyncJobStatus
    {
        DoesNotExist = 0,
        Created,
        InQueue,
        WaitingForBatches,
        PreparingBatches,
        ApplyingBatches,
        Complete,
        Failed
    }

    public enum SyncJobType
    {
        Upload = 0,
        Download = 1
    }

    /// <summary>
    /// Upload and Download have the opposite numbers in SyncJobType, so don't cast between the two
    /// enums.
    /// </summary>
    public enum SyncServiceInfoTypes
    {
        Download = 0,
        Upload = 1
    }
}
