// Stand-in for the Sync Framework toolkit's Microsoft.Synchronization.Services (the server side of the
// offline-sync protocol): a SyncService<T> configures itself through InitializeSyncServiceConfiguration and
// runs OnBeginSyncRequest like the toolkit does; building or applying change batches needs the Sync
// Framework engine and throws NotSupportedException.
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace Microsoft.Synchronization.Services
{
    public enum SyncOperations
    {
        Download = 1,
        Upload = 2
    }

    public enum SyncConflictResolution
    {
        ServerWins = 0,
        ClientWins = 1,
        Merge = 2
    }

    public class SyncOperationContext
    {
    }

    public class SyncConflictContext
    {
        public IOfflineEntity ServerChange { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class SyncConflictInterceptorAttribute : Attribute
    {
        public SyncConflictInterceptorAttribute(string scopeName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SyncRequestInterceptorAttribute : Attribute
    {
        public SyncRequestInterceptorAttribute(string scopeName, SyncOperations operation)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SyncResponseInterceptorAttribute : Attribute
    {
        public SyncResponseInterceptorAttribute(string scopeName, SyncOperations operation)
        {
        }
    }

    public interface ISyncServiceConfiguration
    {
        string ServerConnectionString { get; set; }

        bool UseVerboseErrors { get; set; }

        void SetSyncObjectPrefix(string prefix);

        void SetEnableScope(string scopeName);
    }

    public interface IRequestHandler
    {
        object ProcessDownloadRequest(ControllerContext context);

        object ProcessUploadRequest(ControllerContext context);

        void ProcessRequestToResetScope();
    }

    internal class SyncServiceConfiguration : ISyncServiceConfiguration
    {
        public string ServerConnectionString { get; set; }

        public bool UseVerboseErrors { get; set; }

        public void SetSyncObjectPrefix(string prefix)
        {
        }

        public void SetEnableScope(string scopeName)
        {
        }
    }

    /// <summary>Serves the sync requests of one scope, described by <typeparamref name="T"/>.</summary>
    public abstract class SyncService<T> : IRequestHandler
    {
        protected readonly ILogger logger;
        private SyncServiceConfiguration configuration;

        protected SyncService(ILogger loggerParam)
        {
            logger = loggerParam;
        }

        /// <summary>The configuration, set up by InitializeSyncServiceConfiguration on first use.</summary>
        public ISyncServiceConfiguration Configuration
        {
            get
            {
                if (configuration == null)
                {
                    configuration = new SyncServiceConfiguration();
                    InitializeSyncServiceConfiguration(configuration);
                }
                return configuration;
            }
        }

        public virtual void InitializeSyncServiceConfiguration(ISyncServiceConfiguration config)
        {
        }

        protected virtual void OnBeginSyncRequest()
        {
        }

        public object ProcessDownloadRequest(ControllerContext context) => Process(SyncOperations.Download);

        public object ProcessUploadRequest(ControllerContext context) => Process(SyncOperations.Upload);

        public virtual void ProcessRequestToResetScope()
        {
            _ = Configuration;
            throw new NotSupportedException($"Resetting sync scope {typeof(T).Name} needs the Sync Framework engine, which is not available here.");
        }

        private object Process(SyncOperations operation)
        {
            _ = Configuration;
            OnBeginSyncRequest();
            throw new NotSupportedException($"The {operation} of sync scope {typeof(T).Name} needs the Sync Framework engine, which is not available here.");
        }
    }
}
