/*
 * Declares the data sets that can be pulled from or pushed to the remote sync endpoint. Each
 * download, upload and scope-drop runs synchronously and reports through an AzureSyncTaskResult.
 * SyncUrl and SyncToken expose the endpoint address and credential that the calls are expected to
 * use.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IFMSAzureSync
    {
        string SyncUrl { get; }

        string SyncToken { get; }

        AzureSyncTaskResult BaseDownload();
        AzureSyncTaskResult EventsDownload();
        AzureSyncTaskResult TeamsDownload();
        AzureSyncTaskResult RegistrationsDownload();
        AzureSyncTaskResult HistoricalAwardsDataDownload();
        AzureSyncTaskResult HistoricalNotesDataDownload();
        AzureSyncTaskResult AwardAssignmentJudgesDownload();

        AzureSyncTaskResult EventParticipantsUpload();
        AzureSyncTaskResult AlliancesUpload();
        AzureSyncTaskResult SchedulesUpload();
        AzureSyncTaskResult MatchResultsUpload();
        AzureSyncTaskResult TeamRankingsUpload();
        AzureSyncTaskResult AwardAssignmentsUpload();
        AzureSyncTaskResult RALVIDORLogsUpload();
        AzureSyncTaskResult EventNotesUpload();
        /// <summary>
        /// The two scope-drop calls share the result type of the transfers but move no named data
        /// set.
        /// </summary>
        AzureSyncTaskResult DropSystemScope();
        AzureSyncTaskResult DropCurrentEventScope();
    }
}
