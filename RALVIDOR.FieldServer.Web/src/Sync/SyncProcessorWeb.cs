/*
 * Specializes BaseProcessor for the web field server. The constructor forwards the sync service
 * info, SQL sync provider and connection factories, storage and logger to the base class, and
 * keeps an FTA app hub client.
 */
using Microsoft.Extensions.Logging;
using RALVIDOR.SyncService.Base.Interfaces;
using RALVIDOR.SyncService.Base.Processors;
using RALVIDOR.SyncService.Base.QueueMessages;
using IFTAAppHubClient = RALVIDOR.Common.Contract.Interfaces.IFTAAppHubClient;

namespace RALVIDOR.FieldServer.Web.Sync;

public class SyncProcessorWeb : BaseProcessor
{
    private IFTAAppHubClient hubClient;

    public SyncProcessorWeb(IFTAAppHubClient hubClientParam, SyncServiceInfo syncServiceInfoParam, ISyncSqlSyncProviderFactory syncSqlSyncProviderFactoryParam, ISyncSqlConnectionFactory syncSqlConnectionFactoryParam, ISyncStorage syncStorageParam, ILogger<SyncProcessorWeb> loggerParam) : base(syncServiceInfoParam, syncSqlSyncProviderFactoryParam, syncSqlConnectionFactoryParam, syncStorageParam, loggerParam)
    {
        hubClient = hubClientParam;
    }
}
