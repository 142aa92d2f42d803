// Stand-in for the cloud data service (IFMSDataService), whose real host is the cloud sync program, which is
// not part of this code; the cloud can't be had here. Enqueue calls and upload requests are logged and accepted
// (an upload request answers a successful AzureSyncTaskResult) and nothing is sent; the other calls answer that
// the cloud is not reachable (a failed AzureSyncTaskResult) and hold no data.
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.FMSDataService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class FMSDataServiceStandIn : IFMSDataService
    {
        private readonly ILogger logger;

        public FMSDataServiceStandIn(ILogger<FMSDataServiceStandIn> loggerParam)
        {
            logger = loggerParam;
        }

        private void Enqueue(string step) => logger.LogInformation($"{step} accepted; the cloud can't be had here, nothing is sent");

        private Task<AzureSyncTaskResult> Upload(string step)
        {
            Enqueue(step);
            return Task.FromResult(new AzureSyncTaskResult(AzureSyncResultType.Success));
        }

        private Task<AzureSyncTaskResult> NotReachable(string step)
        {
            logger.LogInformation($"{step}: the cloud can't be had here");
            return Task.FromResult(new AzureSyncTaskResult(AzureSyncResultType.Fail) { Message = "The cloud service is not reachable" });
        }

        public Task<AzureSyncTaskResult> BaseDownloadRequest() => NotReachable(nameof(BaseDownloadRequest));
        public void EnqueueBaseDownloadRequest() => Enqueue(nameof(EnqueueBaseDownloadRequest));
        public Task<AzureSyncTaskResult> EventsDownloadRequest() => NotReachable(nameof(EventsDownloadRequest));
        public void EnqueueEventsDownloadRequest() => Enqueue(nameof(EnqueueEventsDownloadRequest));
        public Task<AzureSyncTaskResult> TeamsDownloadRequest() => NotReachable(nameof(TeamsDownloadRequest));
        public void EnqueueTeamsDownloadRequest() => Enqueue(nameof(EnqueueTeamsDownloadRequest));
        public Task<AzureSyncTaskResult> RegistrationsDownloadRequest() => NotReachable(nameof(RegistrationsDownloadRequest));
        public void EnqueueRegistrationsDownloadRequest() => Enqueue(nameof(EnqueueRegistrationsDownloadRequest));
        public Task<AzureSyncTaskResult> HistoricalAwardsDataDownloadRequest() => NotReachable(nameof(HistoricalAwardsDataDownloadRequest));
        public void EnqueueHistoricalAwardsDataDownloadRequest() => Enqueue(nameof(EnqueueHistoricalAwardsDataDownloadRequest));
        public Task<AzureSyncTaskResult> HistoricalNotesDataDownloadRequest() => NotReachable(nameof(HistoricalNotesDataDownloadRequest));
        public void EnqueueHistoricalNotesDataDownloadRequest() => Enqueue(nameof(EnqueueHistoricalNotesDataDownloadRequest));
        public Task<AzureSyncTaskResult> AwardAssignmentJudgesDownloadRequest() => NotReachable(nameof(AwardAssignmentJudgesDownloadRequest));
        public void EnqueueAwardAssignmentJudgesDownloadRequest() => Enqueue(nameof(EnqueueAwardAssignmentJudgesDownloadRequest));

        public Task<AzureSyncTaskResult> EventParticipantsUploadRequest() => Upload(nameof(EventParticipantsUploadRequest));
        public void EnqueueEventParticipantsUploadRequest() => Enqueue(nameof(EnqueueEventParticipantsUploadRequest));
        public Task<AzureSyncTaskResult> AlliancesUploadRequest() => Upload(nameof(AlliancesUploadRequest));
        public void EnqueueAlliancesUploadRequest() => Enqueue(nameof(EnqueueAlliancesUploadRequest));
        public Task<AzureSyncTaskResult> SchedulesUploadRequest() => Upload(nameof(SchedulesUploadRequest));
        public void EnqueueSchedulesUploadRequest() => Enqueue(nameof(EnqueueSchedulesUploadRequest));
        public Task<AzureSyncTaskResult> MatchResultsUploadRequest() => Upload(nameof(MatchResultsUploadRequest));
        public void EnqueueMatchResultsUploadRequest() => Enqueue(nameof(EnqueueMatchResultsUploadRequest));
        public Task<AzureSyncTaskResult> TeamRankingsUploadRequest() => Upload(nameof(TeamRankingsUploadRequest));
        public void EnqueueTeamRankingsUploadRequest() => Enqueue(nameof(EnqueueTeamRankingsUploadRequest));
        public Task<AzureSyncTaskResult> AwardAssignmentsUploadRequest() => Upload(nameof(AwardAssignmentsUploadRequest));
        public void EnqueueAwardAssignmentsUploadRequest() => Enqueue(nameof(EnqueueAwardAssignmentsUploadRequest));
        public Task<AzureSyncTaskResult> RALVIDORLogsUploadRequest() => Upload(nameof(RALVIDORLogsUploadRequest));
        public void EnqueueRALVIDORLogsUploadRequest() => Enqueue(nameof(EnqueueRALVIDORLogsUploadRequest));
        public Task<AzureSyncTaskResult> EventNotesUploadRequest() => Upload(nameof(EventNotesUploadRequest));
        public void EnqueueEventNotesUploadRequest() => Enqueue(nameof(EnqueueEventNotesUploadRequest));

        // No sync has ever succeeded and none is waiting.
        public Task<DateTime?> LastSuccessfulSync() => Task.FromResult<DateTime?>(null);
        public Task<AzureSyncTasks> SyncTasksPending() => Task.FromResult(default(AzureSyncTasks));

        public Task<AzureSyncTaskResult> DropSystemScope() => NotReachable(nameof(DropSystemScope));
        public Task<AzureSyncTaskResult> DropCurrentEventScope() => NotReachable(nameof(DropCurrentEventScope));

        // There is no stored sync configuration.
        public AzureSyncConfiguration GetAzureSyncConfiguration() => null;
    }
}
