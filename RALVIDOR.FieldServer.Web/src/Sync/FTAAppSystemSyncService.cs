/*
 * Serves the FTA app's System sync scope over Microsoft.Synchronization.Services. Configuration
 * takes the connection string from the System DbContext options, sets the FTAApp object prefix and
 * enables the System scope. Each sync request first provisions the System template if it is
 * missing, conflicts resolve in favor of the server, and a scope reset deprovisions the template.
 * The request and response interceptors only log.
 */
using RALVIDOR.DataContext.Interfaces;
using Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal;
using Microsoft.Extensions.Logging;
using Microsoft.Synchronization.Services;
using SyncCommon;
using System;
using System.Data.SqlClient;
using FTAAppSync = RALVIDOR.FieldServer.Web.Sync.FTAAppSyncScopeProvisioning;

namespace RALVIDOR.FieldServer.Web.Sync;

public class FTAAppSystemSyncService : SyncService<FTAAppSystemSyncScope>
{
    /// <summary>
    /// Static, so the factory from the most recently constructed instance is the one
    /// InitializeSyncServiceConfiguration calls.
    /// </summary>
    private static System.Func<ISystemDbContextOptionsProvider> contextOptionsProvider;

    public FTAAppSystemSyncService(Func<ISystemDbContextOptionsProvider> contextOptionsProviderParam, ILogger<FTAAppSystemSyncService> loggerParam) : base(loggerParam)
    {
        contextOptionsProvider = contextOptionsProviderParam;
    }

    protected override void OnBeginSyncRequest()
    {
        SqlConnection Conn = new SqlConnection(Configuration.ServerConnectionString);

        // Provisioning happens before base.OnBeginSyncRequest, so the System template exists
        // before the base class handles the request; the existence check makes it a one-time step.
        if (!FTAAppSync.SystemTemplateExists(Conn))
        {
            FTAAppSync.ProvisionSystemTemplate(Conn);
        }

        base.OnBeginSyncRequest();
    }

    [SyncConflictInterceptor("System")]
    public SyncConflictResolution SyncSystemConflictInterceptor(SyncConflictContext contextParam, out IOfflineEntity mergedEntityParam)
    {
        // Hands back the server's row as the merged entity; with ServerWins, the conflicting
        // client change gives way to the server version.
        mergedEntityParam = contextParam.ServerChange;
        logger.LogInformation("SyncConflictInterceptor");
        return SyncConflictResolution.ServerWins;
    }

    [SyncRequestInterceptor("System", SyncOperations.Download)]
    public void SystemSyncRequestInterceptorDownload(SyncOperationContext contextParam)
    {
        logger.LogInformation("SyncRequestInterceptor - Download");
    }

    [SyncRequestInterceptor("System", SyncOperations.Upload)]
    public void SystemSyncRequestInterceptorUpload(SyncOperationContext contextParam)
    {
        logger.LogInformation("SyncRequestInterceptor - Upload");
    }

    [SyncResponseInterceptor("System", SyncOperations.Download)]
    public void SystemSyncResponseInterceptorDownload(SyncOperationContext contextParam)
    {
        logger.LogInformation("SyncResponseInterceptor - Download");
    }

    [SyncResponseInterceptor("System", SyncOperations.Upload)]
    public void SystemSyncResonseInterceptorUpload(SyncOperationContext contextParam)
    {
        logger.LogInformation("SyncResponseInterceptor - Upload");
    }

    public override void InitializeSyncServiceConfiguration(Microsoft.Synchronization.Services.ISyncServiceConfiguration config)
    {
        // Reads the connection string from the SQL Server extension of the System DbContext
        // options, so sync and the data context target the same database.
        SqlServerOptionsExtension Ext = contextOptionsProvider().ContextOptions.FindExtension<SqlServerOptionsExtension>();

        config.ServerConnectionString = Ext.ConnectionString;
        // The prefix and scope name must equal those used by FTAAppSyncScopeProvisioning, or the
        // service would not find the provisioned System objects.
        config.SetSyncObjectPrefix("FTAApp");
        config.SetEnableScope("System");
        config.UseVerboseErrors = true;
        base.InitializeSyncServiceConfiguration(config);
    }

    public override void ProcessRequestToResetScope()
    {
        // After the base reset, the System template is dropped if present, and the next sync
        // request provisions it again in OnBeginSyncRequest.
        base.ProcessRequestToResetScope();
        SqlConnection Conn = new SqlConnection(Configuration.ServerConnectionString);
        if (FTAAppSync.SystemTemplateExists(Conn))
        {
            FTAAppSync.DeprovisionSystem(Conn);
        }
    }
}
