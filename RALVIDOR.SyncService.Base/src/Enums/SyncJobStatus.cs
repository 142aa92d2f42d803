/*
 * Enumerates sync job states; DoesNotExist is 0, so it is the default value.
 */
namespace RALVIDOR.SyncService.Base.Enums
{
    public enum SyncJobStatus {
        DoesNotExist,
        Created,
        InQueue,
        WaitingForBatches,
        PreparingBatches,
        ApplyingBatches,
        Complete,
        Failed
    }
}
