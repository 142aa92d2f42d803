/*
 * Implements ISyncSqlSyncProviderFactory for the web field server as a partial class; construction
 * stores the logger and logs one line.
 */
using Microsoft.Extensions.Logging;
using SyncServiceLib.Interfaces;

namespace RALVIDOR.FieldServer.Web.Sync;
public partial class SyncSqlSyncProviderFactory : ISyncSqlSyncProviderFactory
{
    private readonly ILogger logger;

    public SyncSqlSyncProviderFactory(ILogger<SyncSqlSyncProviderFactory> loggerParam)
    {
        logger = loggerParam;

        logger.LogInformation("Create SyncSqlSyncProviderFactory Instance");
    }
}
