using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Defines an abstract set of methods, used by the API as well as
    /// the sync uploader/downloader, which manipulate a storage system.
    /// 
    /// There are two implementations; one for the sync uploader/downloader
    /// running as an exe in an application console, and another for the
    /// API running as an HTTP interface.
    /// 
    /// The storage manipulated is a blob system that provides a sequentially
    /// accessible file stream.  This condition is neccessary in order to stream
    /// segmented files with more than 1 batch.
    /// This also means the API is geared toward supporting the blob system as
    /// configured in Azure, as such, may need to be changed if
    /// the system is hosted elseware.
    /// In order to maintain blob container naming restrictions (there are several),
    /// a specific mapping is employed.  It looks as follows:
    /// [prefix-changes-to-customer-(appid)]
    /// </summary>
    public interface ISyncStorage
    {
        #region Methods
        #region Public
        #region Container management

        #region Get
        #region Synchronous
        /// <summary>
        /// Gets the batch size of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<uint> GetBatchSize(Guid idParam);

        /// <summary>
        /// Gets the number of changes applied for the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<uint> GetChangesApplied(Guid idParam);

        /// <summary>
        /// Gets the number of changes failed for the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<uint> GetChangesFailed(Guid idParam);

        /// <summary>
        /// Gets the scope of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<string> GetScope(Guid idParam);

        /// <summary>
        /// Gets the prefix of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<string> GetPrefix(Guid idParam);

        /// <summary>
        /// Gets whether the batches of the container are ready by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<bool> GetBatchesReady(Guid idParam);

        /// <summary>
        /// Gets whether the container is batched by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<bool> GetIsBatched(Guid idParam);

        /// <summary>
        /// Gets whether the container holds the last batch by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<bool> GetIsLastBatch(Guid idParam);

        /// <summary>
        /// Gets the job status of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<SyncJobStatus> GetStatus(Guid idParam);

        /// <summary>
        /// Gets the job type of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<SyncJobType> GetJobType(Guid idParam);

        /// <summary>
        /// Gets the path of a containerized resource
        /// </summary>
        /// <param name="idParam"></param>
        /// <returns></returns>
        Task<string> GetPath(Guid idParam);

        #endregion
        #endregion

        #region Set
        #region Synchronous
        /// <summary>
        /// Sets the batch size of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetBatchSize(Guid idParam, uint valueParam);

        /// <summary>
        /// Sets the number of changes applied for the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetChangesApplied(Guid idParam, uint valueParam);

        /// <summary>
        /// Sets the number of changes failed for the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetChangesFailed(Guid idParam, uint valueParam);

        /// <summary>
        /// Sets the scope of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetScope(Guid idParam, string valueParam);

        /// <summary>
        /// Sets the prefix of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetPrefix(Guid idParam, string valueParam);

        /// <summary>
        /// Sets whether the batches of the container are ready by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetBatchesReady(Guid idParam, bool valueParam);

        /// <summary>
        /// Sets whether the container is batched by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetIsBatched(Guid idParam, bool valueParam);

        /// <summary>
        /// Sets whether the container holds the last batch by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetIsLastBatch(Guid idParam, bool valueParam);

        /// <summary>
        /// Sets the job status of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetStatus(Guid idParam, SyncJobStatus valueParam);

        /// <summary>
        /// Sets the job type of the container by id
        /// </summary>
        /// <param name="idParam"></param>
        /// <param name="valueParam"></param>
        /// <returns></returns>
        Task SetJobType(Guid idParam, SyncJobType valueParam);

        /// <summary>
        /// Creates a container on the backing store
        /// </summary>
        /// <param name="scopePrefix">This string is the prefix for the validation scope (either testing or firstservices) to determine whether it is backup or current site</param>
        /// <param name="scope">This string is the scope for the validation scope to determines from the space in the local db on which tournament/server data is collected and stored</param>
        /// <param name="token">This strign is the token for the validation scope to authenticate from the PLC User name and password</param>
        /// <returns>This is the container id</returns>
        Task<Guid> CreateContainer(string scopePrefix, string scope, string token);

        /// <summary>
        /// Deletes the container with the given id from the backing store, along with the data
        /// stored under it.
        /// </summary>
        Task DeleteContainer(Guid idParam);

        /// <summary>
        /// Reports whether a container with this id is present; check it before the per-container
        /// get and set calls.
        /// </summary>
        Task<bool> ContainerExists(Guid idParam);

        #endregion
        #endregion

        #endregion

        #region Knowledge

        #region Get
        #region Synchronous
        /// <summary>
        /// Knowledge is kept per container id. This reports whether the source knowledge exists for
        /// the container.
        /// </summary>
        Task<bool> KnowledgeExists(Guid idParam);

        /// <summary>
        /// Destination knowledge is stored separately from source knowledge under the same
        /// container id.
        /// </summary>
        Task<bool> DestinationKnowledgeExists(Guid idParam);
        #endregion
        #endregion

        #region Put
        #region Synchronous
        /// <summary>
        /// Uploads the source knowledge for the container, reading it from the supplied stream.
        /// </summary>
        Task UploadKnowledgeFromStream(Guid idParam, Stream streamParam);

        /// <summary>
        /// Downloads the source knowledge into the supplied stream, which the caller provides and
        /// owns.
        /// </summary>
        Task DownloadKnowledgeToStream(Guid idParam, Stream streamParam);

        /// <summary>
        /// Uploads the destination knowledge for the container, kept apart from the source
        /// knowledge.
        /// </summary>
        Task UploadDestinationKnowledgeFromStream(Guid idParam, Stream streamParam);

        /// <summary>
        /// Downloads the destination knowledge for the container into the supplied stream.
        /// </summary>
        Task DownloadDestinationKnowledgeToStream(Guid idParam, Stream streamParam);

        #endregion
        #endregion

        #endregion

        #region Batch

        #region Get
        #region Synchronous
        /// <summary>
        /// Batch files are named within a container; this checks a single file by name.
        /// </summary>
        Task<bool> BatchFileExists(Guid idParam, string batchFileParm);

        /// <summary>
        /// Lists the names of the batch files in the container. Each name can then be passed to the
        /// batch file download.
        /// </summary>
        Task<List<string>> GetBatchFiles(Guid idParam);
        #endregion
        #endregion

        #region Put
        #region Synchronous
        /// <summary>
        /// Uploads one named batch file into the container from the stream. The storage must be
        /// read in sequence so that segmented files spanning several batches can be streamed.
        /// </summary>
        Task UploadBatchFileFromStream(Guid idParam, string batchFileParam, Stream streamParam);

        /// <summary>
        /// Downloads one named batch file from the container into the caller's stream.
        /// </summary>
        Task DownloadBatchFileToStream(Guid idParam, string batchFileParam, Stream streamParam);
        #endregion

        #endregion

        #endregion

        #region ChangeBatch

        #region Get
        #region Synchronous
        /// <summary>
        /// Each container holds at most one change batch, addressed only by the container id.
        /// </summary>
        Task<bool> ChangeBatchExists(Guid idParam);
        #endregion
        #endregion

        #region Put
        #region Synchronous
        /// <summary>
        /// Downloads the container's single change batch into the supplied stream.
        /// </summary>
        Task DownloadChangeBatchToStream(Guid idParam, Stream streamParam);

        /// <summary>
        /// Uploads the change batch for the container from the supplied stream.
        /// </summary>
        Task UploadChangeBatchFromStream(Guid idParam, Stream streamParam);
        #endregion
        #endregion

        #endregion

        #region ChangeData

        #region Get
        #region Synchronous
        /// <summary>
        /// Change data, like the change batch, is a single item per container.
        /// </summary>
        Task<bool> ChangeDataExists(Guid idParam);
        #endregion
        #endregion

        #region Put
        #region Synchronous
        /// <summary>
        /// Downloads the container's change data into the supplied stream.
        /// </summary>
        Task DownloadChangeDataToStream(Guid idParam, Stream streamParam);

        /// <summary>
        /// Uploads the change data for the container from the supplied stream.
        /// </summary>
        Task UploadChangeDataFromStream(Guid idParam, Stream streamParam);
        #endregion
        #endregion

        #endregion

        #endregion
        #endregion
    }
}
