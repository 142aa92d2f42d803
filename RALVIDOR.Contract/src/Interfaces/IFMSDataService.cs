/*
 * WCF service contract that wraps each sync transfer for remote callers. Every download and upload
 * appears twice: an awaitable Request form that returns its AzureSyncTaskResult, and an Enqueue
 * form that returns nothing. The contract also reports the last fully successful sync, the pending
 * task set and the sync configuration, and lets callers drop the system or current event scope.
 */
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// The known-type attributes let HttpStatusCode and AzureSyncTaskResult values be serialized
    /// across the channel as part of returned data.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(HttpStatusCode))]
    [ServiceKnownType(typeof(AzureSyncTaskResult))]
    public interface IFMSDataService
    {
        /// <summary>
        /// Pattern for each data set: the Request method yields the outcome to the caller, while
        /// the matching Enqueue method passes back no outcome at all.
        /// </summary>
        [OperationContract] Task<AzureSyncTaskResult> BaseDownloadRequest();
        /// <summary>
        /// Enqueue operations are void and not marked one-way, so WCF still runs them
        /// request-reply: the caller waits for completion but receives no data.
        /// </summary>
        [OperationContract] void EnqueueBaseDownloadRequest();

        [OperationContract] Task<AzureSyncTaskResult> EventsDownloadRequest();
        [OperationContract] void EnqueueEventsDownloadRequest();

        [OperationContract] Task<AzureSyncTaskResult> TeamsDownloadRequest();
        [OperationContract] void EnqueueTeamsDownloadRequest();

        [OperationContract] Task<AzureSyncTaskResult> RegistrationsDownloadRequest();
        [OperationContract] void EnqueueRegistrationsDownloadRequest();

        [OperationContract] Task<AzureSyncTaskResult> HistoricalAwardsDataDownloadRequest();
        [OperationContract] void EnqueueHistoricalAwardsDataDownloadRequest();

        [OperationContract] Task<AzureSyncTaskResult> HistoricalNotesDataDownloadRequest();
        [OperationContract] void EnqueueHistoricalNotesDataDownloadRequest();

        [OperationContract] Task<AzureSyncTaskResult> AwardAssignmentJudgesDownloadRequest();
        [OperationContract] void EnqueueAwardAssignmentJudgesDownloadRequest();

        // UPLOADS

        [OperationContract] Task<AzureSyncTaskResult> EventParticipantsUploadRequest();
        [OperationContract] void EnqueueEventParticipantsUploadRequest();

        [OperationContract] Task<AzureSyncTaskResult> AlliancesUploadRequest();
        [OperationContract] void EnqueueAlliancesUploadRequest();

        [OperationContract] Task<AzureSyncTaskResult> SchedulesUploadRequest();
        [OperationContract] void EnqueueSchedulesUploadRequest();

        [OperationContract] Task<AzureSyncTaskResult> MatchResultsUploadRequest();
        [OperationContract] void EnqueueMatchResultsUploadRequest();

        [OperationContract] Task<AzureSyncTaskResult> TeamRankingsUploadRequest();
        [OperationContract] void EnqueueTeamRankingsUploadRequest();

        [OperationContract] Task<AzureSyncTaskResult> AwardAssignmentsUploadRequest();
        [OperationContract] void EnqueueAwardAssignmentsUploadRequest();

        [OperationContract] Task<AzureSyncTaskResult> RALVIDORLogsUploadRequest();
        [OperationContract] void EnqueueRALVIDORLogsUploadRequest();

        [OperationContract] Task<AzureSyncTaskResult> EventNotesUploadRequest();
        [OperationContract] void EnqueueEventNotesUploadRequest();

        /// <summary>
        /// Get the last time a FULL sync happened <b>successfully</b>
        /// </summary>
        /// <returns></returns>
        [OperationContract] Task<DateTime?> LastSuccessfulSync();
        /// <summary>
        /// Returns an AzureSyncTasks value from the RALVIDOR.Base.Enums namespace rather than a
        /// list, so several pending tasks can only be reported if that type combines values.
        /// </summary>
        [OperationContract] Task<RALVIDOR.Base.Enums.AzureSyncTasks> SyncTasksPending();

        /// <summary>
        /// Scope drops have only the awaitable form, with no Enqueue counterpart.
        /// </summary>
        [OperationContract] Task<AzureSyncTaskResult> DropSystemScope();
        [OperationContract] Task<AzureSyncTaskResult> DropCurrentEventScope();

        /// <summary>
        /// Unlike the other operations, the configuration is returned directly instead of through a
        /// Task.
        /// </summary>
        [OperationContract] AzureSyncConfiguration GetAzureSyncConfiguration();
    }
}
