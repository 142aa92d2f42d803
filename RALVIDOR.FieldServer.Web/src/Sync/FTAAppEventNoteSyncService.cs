/*
 * Sync service for the EventNote scope, built on SyncService with its scope type. The
 * configuration hook takes the server connection string from the SQL Server options of the event
 * database context, sets the FTAApp object prefix and enables the EventNote scope. Each sync
 * request provisions the EventNote template when it is absent, before the base handling runs. A
 * scope reset removes the template after the base reset. Interceptors only log, and conflicts
 * resolve to the server's copy.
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
  public class FTAAppEventNoteSyncService : SyncService<FTAAppEventNoteSyncScope>
  {
    /// <summary>
    /// Held as a factory, so the options provider is obtained only when the configuration is
    /// initialized.
    /// </summary>
    Func<IEventDbContextOptionsProvider> contextOptionsProvider = null;

    public FTAAppEventNoteSyncService(Func<IEventDbContextOptionsProvider> contextOptionsProviderParam, ILogger<FTAAppEventNoteSyncService> loggerParam) : base(loggerParam)
    {
      contextOptionsProvider = contextOptionsProviderParam;
    }

    protected override void OnBeginSyncRequest()
    {
      // The template check runs before control passes to the base class, so the EventNote template
      // exists for the rest of the request.
      var connection = new SqlConnection(Configuration.ServerConnectionString);
      if (!FTAAppSyncScopeProvisioning.EventNoteTemplateExists(connection))
      {
        FTAAppSyncScopeProvisioning.ProvisionEventNoteTemplate(connection);
      }
      base.OnBeginSyncRequest();
    }

    [SyncRequestInterceptor("EventNote", SyncOperations.Download)]
    public void SystemSyncRequestInterceptorDownload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncRequestInterceptor - Download");
    }
    [SyncRequestInterceptor("EventNote", SyncOperations.Upload)]
    public void SystemSyncRequestInterceptorUpload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncRequestInterceptor - Upload");
    }
    [SyncResponseInterceptor("EventNote", SyncOperations.Download)]
    public void SystemSyncResponseInterceptorDownload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncResponseInterceptor - Download");
    }
    [SyncResponseInterceptor("EventNote", SyncOperations.Upload)]
    public void SystemSyncResonseInterceptorUpload(SyncOperationContext contextParam)
    {
      logger.LogInformation("SyncResponseInterceptor - Upload");
    }

    [SyncConflictInterceptor("EventNote")]
    public SyncConflictResolution SyncSystemConflictInterceptor(SyncConflictContext contextParam, out IOfflineEntity mergedEntityParam)
    {
      // The server's copy is returned as the merged entity together with ServerWins, so a
      // conflicting client change does not replace the server row.
      mergedEntityParam = contextParam.ServerChange;
      logger.LogInformation("SyncConflictInterceptor");
      return SyncConflictResolution.ServerWins; ;
    }



    public override void ProcessRequestToResetScope()
    {
      // The base reset runs first. The template is then removed only if it is still present, so a
      // reset on an unprovisioned database does no extra work.
      base.ProcessRequestToResetScope();
      var connection = new SqlConnection(Configuration.ServerConnectionString);
      if (FTAAppSyncScopeProvisioning.EventNoteTemplateExists(connection))
      {
        FTAAppSyncScopeProvisioning.DeprovisionEventNote(connection);
      }
    }

    public override void InitializeSyncServiceConfiguration(ISyncServiceConfiguration config)
    {
      // FindExtension looks up the SQL Server options extension in the event context options. Its
      // ConnectionString becomes the server connection string that the request and reset hooks
      // later open.
      var options = (Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal.SqlServerOptionsExtension)contextOptionsProvider().ContextOptions.FindExtension<Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal.SqlServerOptionsExtension>();
      config.ServerConnectionString = options.ConnectionString;
      config.SetSyncObjectPrefix("FTAApp");
      // Only the EventNote scope is enabled here, while the Event tables are served by
      // FTAAppEventSyncService under the same prefix.
      config.SetEnableScope("EventNote");
      config.UseVerboseErrors = true;
      base.InitializeSyncServiceConfiguration(config);
    }
  }
}
