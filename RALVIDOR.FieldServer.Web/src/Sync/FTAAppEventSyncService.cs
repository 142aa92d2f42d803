/*
 * Sync service for the Event scope, parallel to the EventNote service but using the Event
 * template. Configuration reads the server connection string from the event database context's SQL
 * Server options, then sets the FTAApp prefix and enables the Event scope. Each sync request first
 * provisions the Event template if it is missing and then runs the base handling. A reset runs the
 * base reset and then deprovisions the template. The interceptors only log, and conflicts keep the
 * server's change.
 */
using RALVIDOR.DataContext.Interfaces;
using System.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServer;
using Microsoft.Synchronization.Services;
using SyncCommon;
using System;
using System.Collections.Concurrent;

namespace RALVIDOR.FieldServer.Web.Sync
{
  public class FTAAppEventSyncService : SyncService<FTAAppEventSyncScope>
  {
    /// <summary>
    /// Held as a factory, so the options provider is obtained only when the configuration is
    /// initialized.
    /// </summary>
    Func<IEventDbContextOptionsProvider> contextOptionsProvider = null;

    public FTAAppEventSyncService(Func<IEventDbContextOptionsProvider> contextOptionsProviderParam, ILogger<FTAAppEventSyncService> loggerParam) : base(loggerParam)
    {
      contextOptionsProvider = contextOptionsProviderParam;
    }

    protected override void OnBeginSyncRequest()
    {
      // The template must exist before control passes to the base class, so the check and
      // provisioning come first.
      var connection = new SqlConnection(Configuration.ServerConnectionString);
      if (!FTAAppSyncScopeProvisioning.EventTemplateExists(connection))
      {
        FTAAppSyncScopeProvisioning.ProvisionEventTemplate(connection);
      }
      base.OnBeginSyncRequest();
    }

    [SyncRequestInterceptor("Event", SyncOperations.Download)]
    public void SystemSyncRequestInterceptorDownload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncRequestInterceptor - Download");
    }
    [SyncRequestInterceptor("Event", SyncOperations.Upload)]
    public void SystemSyncRequestInterceptorUpload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncRequestInterceptor - Upload");
    }
    [SyncResponseInterceptor("Event", SyncOperations.Download)]
    public void SystemSyncResponseInterceptorDownload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncResponseInterceptor - Download");
    }
    [SyncResponseInterceptor("Event", SyncOperations.Upload)]
    public void SystemSyncResonseInterceptorUpload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncResponseInterceptor - Upload");
    }

    [SyncConflictInterceptor("Event")]
    public SyncConflictResolution SyncSystemConflictInterceptor(SyncConflictContext contextParam, out IOfflineEntity mergedEntityParam)
    {
      // The server's change is returned as the merged entity together with ServerWins, so a
      // conflicting upload leaves the server data in place.
      mergedEntityParam = contextParam.ServerChange;
      logger.LogInformation("SyncConflictInterceptor");
      return SyncConflictResolution.ServerWins; ;
    }



    public override void ProcessRequestToResetScope()
    {
      // The base reset runs first. The Event template is then removed only when it still exists,
      // so resetting an unprovisioned database skips deprovisioning.
      base.ProcessRequestToResetScope();
      var connection = new SqlConnection(Configuration.ServerConnectionString);
      if (FTAAppSyncScopeProvisioning.EventTemplateExists(connection))
      {
        FTAAppSyncScopeProvisioning.DeprovisionEvent(connection);
      }
    }

    public override void InitializeSyncServiceConfiguration(ISyncServiceConfiguration config)
    {
      // The SQL Server extension found in the event context options supplies the connection string
      // that the request and reset hooks later open.
      var options = (Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal.SqlServerOptionsExtension)contextOptionsProvider().ContextOptions.FindExtension<Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal.SqlServerOptionsExtension>();
      config.ServerConnectionString = options.ConnectionString;
      config.SetSyncObjectPrefix("FTAApp");
      config.SetEnableScope("Event");
      config.UseVerboseErrors = true;
      base.InitializeSyncServiceConfiguration(config);
    }
  }
}
