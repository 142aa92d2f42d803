/*
 * Contract for per-job storage keyed by a Guid: scalar job fields (batch size, change counts,
 * scope, prefix, flags, status and job type) come as getter and setter pairs, and binary payloads
 * move through streams. CreateContainer is the only member that returns a Guid, which is the key
 * every other member takes. DeleteContainer and ContainerExists cover that container's lifetime,
 * and each payload kind has an Exists check so callers can test for it before downloading.
 */
using RALVIDOR.SyncService.Base.Enums;
using System;
using System.Collections.Generic;
using System.IO;

namespace RALVIDOR.SyncService.Base.Interfaces
{
    public interface ISyncStorage
    {
        /// <summary>
        /// Counts and sizes are unsigned 32-bit, so they cannot be negative and top out at
        /// 4,294,967,295.
        /// </summary>
        UInt32 GetBatchSize(Guid idParam);
        void SetBatchSize(Guid idParam, UInt32 valueParam);

        UInt32 GetChangesApplied(Guid idParam);
        void SetChangesApplied(Guid idParam, UInt32 valueParam);

        UInt32 GetChangesFailed(Guid idParam);
        void SetChangesFailed(Guid idParam, UInt32 valueParam);

        String GetScope(Guid idParam);
        void SetScope(Guid idParam, String valueParam);

        String GetPrefix(Guid idParam);
        void SetPrefix(Guid idParam, String valueParam);

        Boolean GetBatchesReady(Guid idParam);
        void SetBatchesReady(Guid idParam, Boolean valueParam);

        Boolean GetIsBatched(Guid idParam);
        void SetIsBatched(Guid idParam, Boolean valueParam);

        Boolean GetIsLastBatch(Guid idParam);
        void SetIsLastBatch(Guid idParam, Boolean valueParam);

        SyncJobStatus GetStatus(Guid idParam);
        void SetStatus(Guid idParam, SyncJobStatus valueParam);

        SyncJobType GetJobType(Guid idParam);
        void SetJobType(Guid idParam, SyncJobType valueParam);

        /// <summary>
        /// Path is the only field with a getter and no matching setter, so it is read-only through
        /// this contract.
        /// </summary>
        String GetPath(Guid idParam);

        /// <summary>
        /// Takes a scope prefix, a scope and a token and returns the key for the new container.
        /// </summary>
        Guid CreateContainer(String scopePrefix, String scope, String token);
        void DeleteContainer(Guid idParam);
        Boolean ContainerExists(Guid idParam);

        Boolean KnowledgeExists(Guid idParam);
        /// <summary>
        /// Upload members read from the given stream, while Download members write into the
        /// caller's stream.
        /// </summary>
        void UploadKnowledgeFromStream(Guid idParam, Stream streamParam);
        void DownloadKnowledgeToStream(Guid idParam, Stream streamParam);

        Boolean DestinationKnowledgeExists(Guid idParam);
        void UploadDestinationKnowledgeFromStream(Guid idParam, Stream streamParam);
        void DownloadDestinationKnowledgeToStream(Guid idParam, Stream streamParam);

        Boolean BatchFileExists(Guid idParam, String batchFileParm);
        void UploadBatchFileFromStream(Guid idParam, String batchFileParam, Stream streamParam);
        void DownloadBatchFileToStream(Guid idParam, String batchFileParam, Stream streamParam);
        List<String> GetBatchFiles(Guid idParam);

        Boolean ChangeBatchExists(Guid idParam);
        void DownloadChangeBatchToStream(Guid idParam, Stream streamParam);
        void UploadChangeBatchFromStream(Guid idParam, Stream streamParam);

        Boolean ChangeDataExists(Guid idParam);
        void DownloadChangeDataToStream(Guid idParam, Stream streamParam);
        void UploadChangeDataFromStream(Guid idParam, Stream streamParam);
    }
}
