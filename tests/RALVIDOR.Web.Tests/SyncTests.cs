using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServer;
using RALVIDOR.FieldServer.Web.Sync;
using RALVIDOR.SyncService.Base.Enums;
using RALVIDOR.SyncService.Base.Interfaces;
using RALVIDOR.SyncService.Base.QueueMessages;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace RALVIDOR.Web.Tests
{
    /// <summary>The web's sync processor applying an upload job from the change data in its storage.</summary>
    public class SyncTests
    {
        [Fact]
        public void UploadReadsItsStoredSyncContextAndBuildsNoOtherStoredType()
        {
            // A stored sync context is read, so the job goes on to the provider (whose engine isn't here).
            var storage = new Storage(new DbSyncContext { IsLastBatch = true });
            Assert.True(Upload(storage));
            Assert.Equal(SyncJobStatus.Failed, storage.Status);

            // Change data holding another type fails the job without building that type.
            StoredNote.Built = false;
            storage = new Storage(new StoredNote());
            Assert.False(Upload(storage));
            Assert.False(StoredNote.Built);
            Assert.Equal(SyncJobStatus.Failed, storage.Status);
        }

        /// <summary>Runs the upload; true when it reached the provider.</summary>
        private static bool Upload(Storage storage)
        {
            var providers = new Providers();
            new SyncProcessorWeb(null, new SyncServiceInfo { JobId = Guid.NewGuid() }, providers, providers, storage, NullLogger<SyncProcessorWeb>.Instance).SyncProcUpload();
            return providers.Made;
        }

        [Serializable]
        private class StoredNote
        {
            public static bool Built;

            [OnDeserialized]
            private void OnDeserialized(StreamingContext context) { Built = true; }
        }

        private class Providers : ISyncSqlSyncProviderFactory, ISyncSqlConnectionFactory
        {
            public bool Made;

            public SqlConnection NewConnection => null;

            public SqlSyncProvider NewSqlSyncProvider(string scopeParam, SqlConnection connectionParam)
            {
                Made = true;
                return new SqlSyncProvider(scopeParam, connectionParam);
            }
        }

        /// <summary>One job's storage: its change data as the formatter writes it, and its status.</summary>
        private class Storage : ISyncStorage
        {
            private readonly byte[] changeData;

            public Storage(object changeDataParam)
            {
                using (var stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, changeDataParam);
                    changeData = stream.ToArray();
                }
            }

            public SyncJobStatus Status { get; private set; }

            public void DownloadChangeDataToStream(Guid idParam, Stream streamParam) => streamParam.Write(changeData, 0, changeData.Length);
            public void SetStatus(Guid idParam, SyncJobStatus valueParam) => Status = valueParam;
            public SyncJobStatus GetStatus(Guid idParam) => Status;
            public string GetScope(Guid idParam) => "scope";
            public string GetPrefix(Guid idParam) => "prefix";

            public uint GetBatchSize(Guid idParam) => throw new NotSupportedException();
            public void SetBatchSize(Guid idParam, uint valueParam) => throw new NotSupportedException();
            public uint GetChangesApplied(Guid idParam) => throw new NotSupportedException();
            public void SetChangesApplied(Guid idParam, uint valueParam) => throw new NotSupportedException();
            public uint GetChangesFailed(Guid idParam) => throw new NotSupportedException();
            public void SetChangesFailed(Guid idParam, uint valueParam) => throw new NotSupportedException();
            public void SetScope(Guid idParam, string valueParam) => throw new NotSupportedException();
            public void SetPrefix(Guid idParam, string valueParam) => throw new NotSupportedException();
            public bool GetBatchesReady(Guid idParam) => throw new NotSupportedException();
            public void SetBatchesReady(Guid idParam, bool valueParam) => throw new NotSupportedException();
            public bool GetIsBatched(Guid idParam) => throw new NotSupportedException();
            public void SetIsBatched(Guid idParam, bool valueParam) => throw new NotSupportedException();
            public bool GetIsLastBatch(Guid idParam) => throw new NotSupportedException();
            public void SetIsLastBatch(Guid idParam, bool valueParam) => throw new NotSupportedException();
            public SyncJobType GetJobType(Guid idParam) => throw new NotSupportedException();
            public void SetJobType(Guid idParam, SyncJobType valueParam) => throw new NotSupportedException();
            public string GetPath(Guid idParam) => throw new NotSupportedException();
            public Guid CreateContainer(string scopePrefix, string scope, string token) => throw new NotSupportedException();
            public void DeleteContainer(Guid idParam) => throw new NotSupportedException();
            public bool ContainerExists(Guid idParam) => throw new NotSupportedException();
            public bool KnowledgeExists(Guid idParam) => throw new NotSupportedException();
            public void UploadKnowledgeFromStream(Guid idParam, Stream streamParam) => throw new NotSupportedException();
            public void DownloadKnowledgeToStream(Guid idParam, Stream streamParam) => throw new NotSupportedException();
            public bool DestinationKnowledgeExists(Guid idParam) => throw new NotSupportedException();
            public void UploadDestinationKnowledgeFromStream(Guid idParam, Stream streamParam) => throw new NotSupportedException();
            public void DownloadDestinationKnowledgeToStream(Guid idParam, Stream streamParam) => throw new NotSupportedException();
            public bool BatchFileExists(Guid idParam, string batchFileParm) => throw new NotSupportedException();
            public void UploadBatchFileFromStream(Guid idParam, string batchFileParam, Stream streamParam) => throw new NotSupportedException();
            public void DownloadBatchFileToStream(Guid idParam, string batchFileParam, Stream streamParam) => throw new NotSupportedException();
            public List<string> GetBatchFiles(Guid idParam) => throw new NotSupportedException();
            public bool ChangeBatchExists(Guid idParam) => throw new NotSupportedException();
            public void DownloadChangeBatchToStream(Guid idParam, Stream streamParam) => throw new NotSupportedException();
            public void UploadChangeBatchFromStream(Guid idParam, Stream streamParam) => throw new NotSupportedException();
            public bool ChangeDataExists(Guid idParam) => throw new NotSupportedException();
            public void UploadChangeDataFromStream(Guid idParam, Stream streamParam) => throw new NotSupportedException();
        }
    }
}
