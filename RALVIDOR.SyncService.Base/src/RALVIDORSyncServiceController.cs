/*
 * Exposes an HTTP API under api/fmssync that runs a sync session between a client and a SQL Server
 * sync scope, with each session identified by a job Guid. A client begins a session to get the job
 * id and then fetches knowledge and batch size. It then either posts its knowledge to queue a
 * download job or posts change data to queue an upload job, moves batch files up or down, polls
 * status, and finally ends the session. All per-job state lives in the injected storage, so the
 * controller keeps nothing between requests: knowledge blobs, batch size, job type, status, change
 * data and batch files. The actions that touch storage or the database catch any exception, log it
 * and answer 500.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServer;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using Newtonsoft.Json;

using RALVIDOR.SyncService.Base.Interfaces;
using RALVIDOR.SyncService.Base.Enums;
using RALVIDOR.SyncService.Base.Processors;
using RALVIDOR.SyncService.Base.QueueMessages;


namespace RALVIDOR.SyncService.Base
{
    [Route("api/fmssync")]
    public class RALVIDORSyncServiceController : Controller
    {
        private readonly ILogger logger;
        /// <summary>
        /// Receives JSON SyncServiceInfo messages that carry only a job id and a direction; every
        /// enqueue here is followed by setting that job's status to InQueue.
        /// </summary>
        private readonly ISyncQueue syncQueue;
        /// <summary>
        /// Holds all per-job state keyed by the Guid that CreateContainer returns, so every action
        /// after BeginSession works only through this store.
        /// </summary>
        private readonly ISyncStorage syncStorage;
        /// <summary>
        /// Hands out a new SqlConnection per use; each caller here disposes it with a using block.
        /// </summary>
        private readonly ISyncSqlConnectionFactory syncSqlConnectionFactory;
        private readonly ISyncSqlSyncProviderFactory syncSqlSyncProviderFactory;

        /// <summary>
        /// All collaborators arrive through dependency injection; the log line is written each time
        /// the framework constructs the controller.
        /// </summary>
        public RALVIDORSyncServiceController(
            ISyncSqlSyncProviderFactory syncSqlSyncProviderFactoryParam,
            ISyncSqlConnectionFactory syncSqlConnectionFactoryParam,
            ISyncStorage syncStorageParam,
            ISyncQueue syncQueueParam,
            ILogger<RALVIDORSyncServiceController> loggerParam)
        {
            this.logger = loggerParam;
            this.syncQueue = syncQueueParam;
            this.syncStorage = syncStorageParam;
            this.syncSqlConnectionFactory = syncSqlConnectionFactoryParam;
            this.syncSqlSyncProviderFactory = syncSqlSyncProviderFactoryParam;

            logger.LogInformation("Create RALVIDORSyncServiceController Instance");
        }

        [HttpPost]
        public IActionResult SyncScopes(string scopeName)
        {
            return Ok();
        }

        [HttpPost]
        public IActionResult ScopeMetaData(string scopeName)
        {
            return Ok();
        }

        [HttpGet]
        public IActionResult RequestForDiagnostics(string scopeName, string requestCommand)
        {
            return Ok();
        }

        /// <summary>
        /// Looks up the scope named prefix_scopeName, e.g. prefix "srv" with scope "orders" gives
        /// "srv_orders". If the scope is absent, the description stays null and the answer is still
        /// a success, just without a description, rather than 404.
        /// </summary>
        [HttpGet()]
        [Route("getscopedescription/{serverScopePrefix}/{scopeName}")]
        public IActionResult GetScopeDescription(string serverScopePrefix, string scopeName)
        {
            try
            {
                logger.LogInformation("GetScopeDescription {0} {1}", serverScopePrefix, scopeName);
                DbSyncScopeDescription scopeDescription = null;

                using (SqlConnection connection = syncSqlConnectionFactory.NewConnection)
                {
                    SqlSyncScopeProvisioning scopeProvisioning = new SqlSyncScopeProvisioning(connection);
                    string scopeNameTableIdentifier = String.Format("{0}_{1}", serverScopePrefix, scopeName);
                    // Checking existence first means GetDescriptionForScope is only called for a
                    // scope that is provisioned on this connection.
                    if (scopeProvisioning.ScopeExists(scopeNameTableIdentifier))
                    {
                        scopeDescription = SqlSyncDescriptionBuilder.GetDescriptionForScope(scopeNameTableIdentifier, connection);
                    }
                }

                return Ok(scopeDescription);

            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in GetScopeDescription");

                return new StatusCodeResult(500);
            }
        }


        /// <summary>
        /// Starts a job for an existing scope and returns its Guid, which the client must send in
        /// every later route of the session.
        /// </summary>
        [HttpGet()]
        [Route("beginsession/{serverScopePrefix}/{scopeName}")]
        public IActionResult BeginSession(string serverScopePrefix, string scopeName)
        {
            IActionResult result = null;

            try
            {
                logger.LogInformation("BeginSession {0} {1}", serverScopePrefix, scopeName);

                // Check to see if scope exists
                if (!DoesScopeExist(serverScopePrefix, scopeName))
                {
                    // web Error 400
                    return BadRequest("Scope name does not exist");
                }

                // StringValues.First throws when the Authorization-Token header is missing, so a
                // request without it ends in the catch and gets 500, not 400.
                string authToken = HttpContext.Request.Headers["Authorization-Token"].First();

                Guid jobId;

                // Storage keeps the prefix and scope with the new job; GetKnowledge later reads
                // them back with GetPrefix and GetScope to rebuild the scope name.
                jobId = syncStorage.CreateContainer(serverScopePrefix, scopeName, authToken);
                result = Ok(jobId);

                logger.LogInformation("BeginSession - sync session job:{0} started for scope:{1} {2}",
                    jobId, serverScopePrefix, scopeName);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in BeginSession");

                result = StatusCode(500);
            }

            return result;
        }

        [HttpGet()]
        [Route("getknowledge/{jobId:guid}")]
        public IActionResult GetKnowledge(Guid jobId)
        {
            // getKnowledge/{jobId}
            // the first step of both uploading and downloading. The server responds by populating SyncID format information into the knowledge to be used by the client, and
            // also populated the destination knowledge in the SyncBatchParameters. This means the server can retain the destination knowledge, meaning it won't need
            // to be transfered with every "prepareson/applyson"
            //
            // The client then sets the batch size received from the server into the SyncBatchParameters object, which is then passed back to the server with the same method.
            IActionResult result = null;
            try
            {
                logger.LogInformation("GetKnowledge - for job:{0}", jobId);
                // Both branches below fill DestinationKnowledge and BatchSize, so the client
                // always gets a complete parameter set.
                var batchParameters = new SyncBatchParameters();

                // Get knowledge
                if (syncStorage.KnowledgeExists(jobId))
                {
                    //Use existing knowledge, this has come to the server as part of the prepareChanges - this is to be used to getChanges.
                    logger.LogTrace("Retrieving existing knowledge blob - for job:{0}", jobId);
                    // Deserialize needs the id formats to read the stored bytes: fixed 1-byte
                    // change unit ids, fixed 16-byte replica ids (the size of a Guid) and variable
                    // item ids up to 10240 bytes.
                    SyncIdFormatGroup syncIdFormatGroup = new SyncIdFormatGroup();

                    syncIdFormatGroup.ChangeUnitIdFormat.IsVariableLength = false;
                    syncIdFormatGroup.ChangeUnitIdFormat.Length = 1;

                    syncIdFormatGroup.ReplicaIdFormat.IsVariableLength = false;
                    syncIdFormatGroup.ReplicaIdFormat.Length = 16; // 16 bytes or 32 digit 
                                                                                 // UniqueIdentifier if you remove all the "-" s

                    syncIdFormatGroup.ItemIdFormat.IsVariableLength = true;
                    syncIdFormatGroup.ItemIdFormat.Length = 1024 * 10; // size of item ID might be 64 or greater depended on providers

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        syncStorage.DownloadKnowledgeToStream(jobId, memoryStream);
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        batchParameters.DestinationKnowledge = SyncKnowledge.Deserialize(syncIdFormatGroup, memoryStream.ToArray());
                    }

                    // In the download case, the web service passes the client the batch size to be used by the client in GetChanges/GetSchema
                    batchParameters.BatchSize = syncStorage.GetBatchSize(jobId);
                }
                else
                {
                    //Create fresh, knowledge has not come from prepareChanges - this is used for getChanges
                    logger.LogTrace("Creating new knowledge blob - for job:{0}", jobId);
                    SqlSyncProvider provider = null;

                    // The scope name is rebuilt as prefix_scope, the same naming DoesScopeExist
                    // checks at session start.
                    string scope = syncStorage.GetScope(jobId);
                    string prefix = syncStorage.GetPrefix(jobId);

                    try
                    {
                        using (SqlConnection connection = syncSqlConnectionFactory.NewConnection)
                        {
                            provider = syncSqlSyncProviderFactory.NewSqlSyncProvider($"{prefix}_{scope}", connection);

                            // The provider must have a session open before GetSyncBatchParameters;
                            // the server side opens it in the Remote position with no session
                            // context.
                            provider.BeginSession(SyncProviderPosition.Remote, null);

                            uint batchSize; SyncKnowledge knowledge;
                            provider.GetSyncBatchParameters(out batchSize, out knowledge);

                            // We pass the serialized destination knowledge and the batch size from the server to the client
                            batchParameters.BatchSize = batchSize;
                            // Persisting the size lets the stored-knowledge branch return it later
                            // without a provider.
                            syncStorage.SetBatchSize(jobId, batchSize);

                            batchParameters.DestinationKnowledge = knowledge;

                            // And we store it for later use in server update
                            using (MemoryStream memoryStream = new MemoryStream(batchParameters.DestinationKnowledge.Serialize()))
                            {
                                memoryStream.Seek(0, SeekOrigin.Begin);
                                syncStorage.UploadKnowledgeFromStream(jobId, memoryStream);
                            }
                        }
                    }
                    finally
                    {
                        // The provider is disposed here even when BeginSession or
                        // GetSyncBatchParameters throws; its connection has already been closed by
                        // the inner using.
                        if (provider != null)
                            provider.Dispose();
                    }
                }

                result = Ok(batchParameters);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in GetKnowledge for job:{0}", jobId);
                result = StatusCode(500);
            }
            return result;
        }

        /// <summary>
        /// The min(0) route constraint rejects a negative batch size before the action runs, so the
        /// cast to uint below cannot wrap.
        /// </summary>
        [HttpPost()]
        [Route("preparebatches/{jobId:guid}/{batchSize:min(0)}")]
        public IActionResult PrepareBatches(
            Guid jobId, int batchSize, [FromBody] SyncKnowledge destinationKnowledge)
        {
            // This is used to prepare knowledge for a "download", so typically this is called from the client.

            IActionResult result = null;

            try
            {
                logger.LogInformation("PrepareBatches - Request to prepare batches for job:{0}", jobId);

                syncStorage.SetJobType(jobId, SyncJobType.Download);
                syncStorage.SetBatchSize(jobId, (uint)batchSize);

                // Store the client destination knowledge for later use when preparing results
                using (MemoryStream memoryStream = new MemoryStream(destinationKnowledge.Serialize()))
                {
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    syncStorage.UploadDestinationKnowledgeFromStream(jobId, memoryStream);
                }

                // The message holds only the job id and direction; the batch size and destination
                // knowledge stored above are the data that goes with it.
                var syncServiceInfo = new SyncServiceInfo() { SyncServiceInfoType = RALVIDOR.Common.Base.Enums.SyncServiceInfoTypes.Download, JobId = jobId, };

                syncQueue.AddMessage(JsonConvert.SerializeObject(syncServiceInfo));
                // InQueue is what GetStatus reports for this job until something else changes the
                // status.
                syncStorage.SetStatus(jobId, SyncJobStatus.InQueue);

                logger.LogInformation("Web role put download job {0} in queue for worker", jobId);

                result = Ok();
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in PrepareBatches for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        /// <summary>
        /// Receives the client's changes for an upload and queues the job at most once per job.
        /// </summary>
        [HttpPost()]
        [Route("applychanges/{jobId:guid}")]
        public IActionResult ApplyChanges(
            Guid jobId, [FromBody]DbSyncContext changeData)
        {
            // This will be used to receive change data for an "upload", so typically this is called from the client.
            IActionResult result = null;

            try
            {
                logger.LogInformation("ApplyChanges - Apply Changes for job:{0}", jobId);

                // Work around for two service calls from client

                if (syncStorage.GetStatus(jobId) == SyncJobStatus.Created)
                {
                    // And also put the job in the work queue from web role, avoiding second service call from client by
                    // automatically applying the changes after the getchanges call has put all the pieces in blob storage

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        BinaryFormatter formatter = new BinaryFormatter();

                        // The change data is stored in BinaryFormatter form; GetBatchInfo also
                        // reads DbSyncContext blobs back with BinaryFormatter.
                        formatter.Serialize(memoryStream, changeData);

                        // Store it for later use in server update
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        syncStorage.UploadChangeDataFromStream(jobId, memoryStream);
                    }

                    // The job type is recorded before the message is queued, so storage already
                    // says Upload when the job is picked up.
                    syncStorage.SetJobType(jobId, SyncJobType.Upload);
                    var syncServiceInfo = new SyncServiceInfo() { SyncServiceInfoType = RALVIDOR.Common.Base.Enums.SyncServiceInfoTypes.Upload, JobId = jobId, };
                    syncQueue.AddMessage(JsonConvert.SerializeObject(syncServiceInfo));
                    syncStorage.SetStatus(jobId, SyncJobStatus.InQueue);
                    logger.LogInformation("Web role put upload job {0} in queue for worker", jobId);
                }
                else
                {
                    logger.LogWarning("Web role has already put upload job {0} in queue for worker", jobId);
                }

                result = Ok();
            }
            catch (Exception e)
            {
                logger.LogError(e, "Excepton in ApplyChanges for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        [HttpDelete()]
        [Route("endsession/{jobId:guid}")]
        public IActionResult EndSession(Guid jobId)
        {
            IActionResult result = null;

            try
            {
                logger.LogInformation("EndSession - Sync session job:{0} ends", jobId);

                // Removes all stored state for the job; afterwards GetStatus reports DoesNotExist
                // for this id.
                syncStorage.DeleteContainer(jobId);
                result = NoContent();
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in EndSession for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        [HttpGet()]
        [Route("hasuploadedbatchfile/{jobId:guid}/{batchFileId}")]
        public IActionResult HasUploadedBatchFile(Guid jobId, string batchFileId)
        {
            IActionResult result = null;

            try
            {
                logger.LogInformation("HasUploadedBatchFile - check batch file:{0} for job:{1}", batchFileId, jobId);

                // Answers true or false in a 200; a file that is not there is reported as false,
                // not as 404.
                bool batchFileExists = syncStorage.BatchFileExists(jobId, batchFileId);
                result = Ok(batchFileExists);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in HasUploadedBatchFile for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        [HttpPost()]
        [Route("uploadbatchfile/{jobId:guid}/{batchFileId}")]
        public IActionResult UploadBatchFile(Guid jobId, string batchFileId)
        {
            IActionResult result = null;

            try
            {
                logger.LogInformation("UploadBatchFile - upload batch file:{0} for job:{1}", batchFileId, jobId);

                // The raw request body is handed to storage as the content of the named batch
                // file, with no model binding involved.
                syncStorage.UploadBatchFileFromStream(jobId, batchFileId, Request.Body);
                result = NoContent();
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in UploadBatchFile for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        [HttpGet()]
        [Route("getbatchinfo/{jobId:guid}")]
        public IActionResult GetBatchInfo(Guid jobId)
        {
            IActionResult result = null;

            try
            {
                // Until the job's batches are marked ready, the answer is a bare 200 with no body,
                // so the client has to keep polling until a SyncBatchInfo comes back.
                if (syncStorage.GetBatchesReady(jobId))
                {
                    logger.LogInformation("GetBatchInfo - get change batch information for job:{0}", jobId);

                    // The custom binder resolves type names while the ChangeBatch and
                    // DbSyncContext blobs are deserialized.
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new SyncDataBinder() };
                    var batchInfo = new SyncBatchInfo();

                    // Starting with an empty list means an unbatched job returns an empty file
                    // list rather than null.
                    batchInfo.BatchFiles = new List<String>();

                    // Both the change batch and the change data are required; if either blob is
                    // missing, the exception below turns the whole request into 500.
                    if (syncStorage.ChangeBatchExists(jobId) && syncStorage.ChangeDataExists(jobId))
                    {
                        logger.LogTrace("Get ChangeBatch for job:{0}", jobId);

                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            syncStorage.DownloadChangeBatchToStream(jobId, memoryStream);
                            memoryStream.Seek(0, SeekOrigin.Begin);
                            batchInfo.ChangeBatch = (ChangeBatch)formatter.Deserialize(memoryStream);
                        }

                        logger.LogTrace("Get ChangeData (DataRetriever DbSyncContext) for job:{0}", jobId);
                        // ChangeData
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            syncStorage.DownloadChangeDataToStream(jobId, memoryStream);
                            memoryStream.Seek(0, SeekOrigin.Begin);
                            batchInfo.DataRetriever = (DbSyncContext)formatter.Deserialize(memoryStream);
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException("Expected changebatch and changedata not found.");
                    }

                    // The file list is only filled for batched jobs; the client then fetches each
                    // name through DownloadBatchFile.
                    if (syncStorage.GetIsBatched(jobId))
                    {
                        logger.LogTrace("Get batch files list for job:{0}", jobId);
                        batchInfo.BatchFiles = syncStorage.GetBatchFiles(jobId);
                    }

                    result = Ok(batchInfo);
                }
                else
                    result = Ok();  // The status code of 200 represents OK, can also add custom messages here
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in SyncBatchInfo for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        [HttpGet()]
        [Route("downloadbatchfile/{jobId:guid}/{batchFileId}")]
        public IActionResult DownloadBatchFile(Guid jobId, string batchFileId)
        {
            IActionResult result = null;

            try
            {
                logger.LogInformation("DownloadBatchFile - download batch file:{0} for job:{1}", batchFileId, jobId);

                // A missing file yields 404 whose message is "jobId:batchFileId", e.g. the Guid
                // followed by a colon and the file id.
                if (syncStorage.BatchFileExists(jobId, batchFileId))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        syncStorage.DownloadBatchFileToStream(jobId, batchFileId, memoryStream);
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        // ToArray copies the bytes out, so the result still holds the data after
                        // the memory stream is disposed at the end of the using block.
                        result = new FileContentResult(memoryStream.ToArray(), "application/octet-stream");
                    }
                }
                else
                    result = NotFound($"{jobId}:{batchFileId}");
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in DownloadBatchFile for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        [HttpGet()]
        [Route("getstatus/{jobId:Guid}")]
        public IActionResult GetStatus(Guid jobId)
        {
            IActionResult result = null;

            try
            {
                var jobState = new SyncJobState();

                // Statistics stay null in every case except a completed job.
                jobState.Statistics = null;

                // An unknown or already ended job is reported as status DoesNotExist with 200, not
                // as an error.
                if (!syncStorage.ContainerExists(jobId))
                {
                    jobState.Status = SyncJobStatus.DoesNotExist;
                }
                else
                {
                    jobState.Status = syncStorage.GetStatus(jobId);

                    // Applied and failed change counts are read from storage only once the job is
                    // Complete.
                    if (jobState.Status == SyncJobStatus.Complete)
                    {
                        logger.LogInformation("GetStatus - get job status for job:{0}", jobId);

                        jobState.Statistics = new SyncSessionStatistics();
                        jobState.Statistics.ChangesApplied = syncStorage.GetChangesApplied(jobId);
                        jobState.Statistics.ChangesFailed = syncStorage.GetChangesFailed(jobId);
                    }

                }
                result = Ok(jobState);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Exception in GetStatus for job:{0}", jobId);
                result = StatusCode(500);
            }

            return result;
        }

        /// <summary>
        /// Opens its own connection and checks for the scope named prefix_scopeName, the same name
        /// GetScopeDescription and GetKnowledge use.
        /// </summary>
        private bool DoesScopeExist(string serverScopePrefix, string scopeName)
        {
            bool returnVal = false;

            // For Scopes that are part of orchestrated sync, we want to check that they exist
            using (SqlConnection connection = syncSqlConnectionFactory.NewConnection)
            {
                var scopeProvisioning = new SqlSyncScopeProvisioning(connection);
                returnVal = scopeProvisioning.ScopeExists($"{serverScopePrefix}_{scopeName}");
            }

            return returnVal;
        }
    }
}
