/*
 * Runs one sync job per call against a SQL Server database through the Sync Framework's
 * SqlSyncProvider, in one of two directions. SyncProcUpload reads a serialized DbSyncContext for
 * the job from syncStorage. When the context is batched, it also copies the job's batch files into
 * a per-job folder under TempDirectory and applies them to the local database in order, flagging
 * only the final one as last. SyncProcDownload works the other way: it reads the remote side's
 * knowledge, lets the provider spool change batches into that same per-job folder, and uploads the
 * first batch, the context and, when batching, every batch file to syncStorage. Both record the
 * job's status in syncStorage, ending at Complete or, on an exception, Failed. They delete the
 * temporary folder and dispose the provider in a finally block, and they route provider events to
 * virtual handlers, most of which only log.
 */
using RALVIDOR.SyncService.Base.Enums;
using RALVIDOR.SyncService.Base.Interfaces;
using RALVIDOR.SyncService.Base.QueueMessages;
using Microsoft.Extensions.Logging;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServer;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace RALVIDOR.SyncService.Base.Processors
{
    /// <summary>
    /// Holds the job description and the storage, connection and provider factories given at
    /// construction. TempDirectory is not set by the constructor. It must be assigned before
    /// SyncProcDownload runs, or before SyncProcUpload meets a batched context, because
    /// Path.Combine rejects a null path.
    /// </summary>
    public abstract class BaseProcessor : ISyncProcessor
    {
        /// <summary>
        /// Used by every handler below. Unlike the dependencies that follow, it is not readonly, so
        /// a subclass may replace it after construction.
        /// </summary>
        protected ILogger logger;

        protected readonly ISyncStorage syncStorage;
        protected readonly ISyncSqlConnectionFactory syncSqlConnectionFactory;
        protected readonly ISyncSqlSyncProviderFactory syncSqlSyncProviderFactory;

        /// <summary>
        /// Only stores its arguments. No connection or provider exists until a SyncProc method
        /// runs, and each run asks the factories for fresh ones.
        /// </summary>
        public BaseProcessor(SyncServiceInfo syncServiceInfoParam, ISyncSqlSyncProviderFactory syncSqlSyncProviderFactoryParam, ISyncSqlConnectionFactory syncSqlConnectionFactoryParam, ISyncStorage syncStorageParam, ILogger<BaseProcessor> loggerParam)
        {
            logger = loggerParam;
            syncStorage = syncStorageParam;
            syncSqlConnectionFactory = syncSqlConnectionFactoryParam;
            syncSqlSyncProviderFactory = syncSqlSyncProviderFactoryParam;
            SyncServiceInfo = syncServiceInfoParam;
        }
        /// <summary>
        /// Its JobId keys every syncStorage call and names the temporary folder. The setter is
        /// private and only the constructor assigns it, so an instance stays bound to one job.
        /// </summary>
        public SyncServiceInfo SyncServiceInfo { get; private set; }
        public string TempDirectory { get; set; }
        /// <summary>
        /// Rewrites one column of the row in place from UTC to the given zone, and leaves database
        /// nulls untouched. TimeZoneInfo.ConvertTimeFromUtc throws when the value's Kind is Local,
        /// so the column must hold UTC or unspecified times.
        /// </summary>
        protected static void ConvertTimeFromUtc(DataRow rowParam, string idParam, TimeZoneInfo tzParam)
        {
            if (rowParam[idParam] != DBNull.Value)
            {
                DateTime PST = (DateTime)rowParam[idParam];
                rowParam[idParam] = TimeZoneInfo.ConvertTimeFromUtc(PST, tzParam);
            }
        }

        #region UploadSync
        /// <summary>
        /// Status moves from ApplyingBatches to Complete only after every batch has been processed
        /// and the statistics have been stored. Any exception along the way, including in
        /// deserialization, file handling or the provider, ends in the catch below, which sets
        /// Failed.
        /// </summary>
        public virtual void SyncProcUpload()
        {
            try
            {
                logger.LogInformation("UploadSync - Starting upload job:{0}", SyncServiceInfo.JobId);

                //Prepare to apply the incoming change batches
                syncStorage.SetStatus(SyncServiceInfo.JobId, SyncJobStatus.ApplyingBatches);

                //Load the sync parameters from blob storage
                DbSyncContext context;

                // The stored context is buffered whole in memory and rewound to the start, so
                // deserialization reads from the first byte and not from wherever the download
                // left the position.
                using (MemoryStream paramStream = new MemoryStream())
                {
                    syncStorage.DownloadChangeDataToStream(SyncServiceInfo.JobId, paramStream);

                    paramStream.Seek(0, SeekOrigin.Begin);
                    // With SyncDataBinder in place, a type name outside the Sync Framework
                    // assemblies raises SerializationException here. The outer catch turns that
                    // into a Failed status.
                    BinaryFormatter b = new BinaryFormatter { Binder = new SyncDataBinder() };
                    context = (DbSyncContext)b.Deserialize(paramStream);
                }

                // Both are declared outside the inner try so that the finally can clean up even
                // when the failure comes before or during provider creation. A null value means
                // there is nothing to clean.
                string batchFolder = null;
                SqlSyncProvider sqlSyncProvider = null;

                try
                {
                    //If the context says we are batching create a temp folder
                    if (context.IsDataBatched)
                    {
                        // Uses the same naming as SyncProcDownload: the JobId's string form
                        // becomes a subfolder of TempDirectory. CreateDirectory does nothing if
                        // the folder already exists.
                        batchFolder = Path.Combine(TempDirectory, SyncServiceInfo.JobId.ToString());
                        Directory.CreateDirectory(batchFolder);
                    }

                    // The connection is disposed when this block ends, while the provider built on
                    // it is disposed afterwards, in the finally.
                    using (var conn = syncSqlConnectionFactory.NewConnection)
                    {
                        // The scope name joins the stored prefix and scope with an underscore. For
                        // example, prefix "abc" and scope "orders" give "abc_orders".
                        var scopeID = string.Format("{0}_{1}", syncStorage.GetPrefix(SyncServiceInfo.JobId), syncStorage.GetScope(SyncServiceInfo.JobId));
                        sqlSyncProvider = syncSqlSyncProviderFactory.NewSqlSyncProvider(scopeID, conn);

                        //Setup events
                        sqlSyncProvider.DbConnectionFailure += new EventHandler<DbConnectionFailureEventArgs>(OnDbConnectionFailureUpload);
                        // Each provider event is wired to a virtual handler. Only the
                        // connection-failure handler changes the provider's behaviour; the rest
                        // log.
                        sqlSyncProvider.ApplyChangeFailed += new EventHandler<DbApplyChangeFailedEventArgs>(OnApplyChangeFailedUpload);
                        sqlSyncProvider.ApplyingChanges += new EventHandler<DbApplyingChangesEventArgs>(OnApplyingChangesUpload);
                        sqlSyncProvider.ApplyMetadataFailed += new EventHandler<ApplyMetadataFailedEventArgs>(OnApplyMetadataFailedUpload);
                        sqlSyncProvider.BatchApplied += new EventHandler<DbBatchAppliedEventArgs>(OnBatchAppliedUpload);
                        sqlSyncProvider.BatchSpooled += new EventHandler<DbBatchSpooledEventArgs>(OnBatchSpooledUpload);
                        sqlSyncProvider.ChangesApplied += new EventHandler<DbChangesAppliedEventArgs>(OnChangesAppliedUpload);
                        sqlSyncProvider.ChangesSelected += new EventHandler<DbChangesSelectedEventArgs>(OnChangesSelectedUpload);
                        sqlSyncProvider.SelectingChanges += new EventHandler<DbSelectingChangesEventArgs>(OnSelectingChangesUpload);
                        sqlSyncProvider.SyncPeerOutdated += new EventHandler<DbOutdatedEventArgs>(OnSyncPeerOutdatedUpload);
                        sqlSyncProvider.SyncProgress += new EventHandler<DbSyncProgressEventArgs>(OnSyncProgressUpload);                        
                        // DestinationCallbacks events go to the OnDC handlers. The separate
                        // callbacks object built below goes to the On…Upload item handlers
                        // instead, and is the one passed to ProcessChangeBatch.
                        sqlSyncProvider.DestinationCallbacks.FullEnumerationNeeded += new EventHandler<FullEnumerationNeededEventArgs>(OnDCFullEnumerationNeededUpload);
                        sqlSyncProvider.DestinationCallbacks.ItemChangeSkipped += new EventHandler<ItemChangeSkippedEventArgs>(OnDCItemChangeSkippedUpload);
                        sqlSyncProvider.DestinationCallbacks.ItemChanging += new EventHandler<ItemChangingEventArgs>(OnDCItemChangingUpload);
                        sqlSyncProvider.DestinationCallbacks.ItemConflicting += new EventHandler<ItemConflictingEventArgs>(OnDCItemConflictingUpload);
                        sqlSyncProvider.DestinationCallbacks.ItemConstraint += new EventHandler<ItemConstraintEventArgs>(OnDCItemConstraintUpload);
                        sqlSyncProvider.DestinationCallbacks.ProgressChanged += new EventHandler<SyncStagedProgressEventArgs>(OnDCProgressChangedUpload);

                        //If the context says we are batching set the batch directory
                        if (context.IsDataBatched) sqlSyncProvider.BatchingDirectory = batchFolder;

                        //Begin the Sync Provider ApplyChanges session
                        sqlSyncProvider.BeginSession(SyncProviderPosition.Local, null);

                        //Get batch parameters.  We ignore the totalChangeBatches parameter.
                        uint totalChangeBatches;
                        // The fresh SyncKnowledge is replaced by the out value. The call comes
                        // after BeginSession, so the provider's session is already open.
                        var nonPeerKnowledge = new SyncKnowledge();
                        sqlSyncProvider.GetSyncBatchParameters(out totalChangeBatches, out nonPeerKnowledge);

                        // One statistics object accumulates across every ProcessChangeBatch call,
                        // so the totals stored at the end cover all batches, not just the last.
                        SyncSessionStatistics stats = new SyncSessionStatistics();
                        SyncCallbacks callbacks = new SyncCallbacks();
                        callbacks.FullEnumerationNeeded += new EventHandler<FullEnumerationNeededEventArgs>(OnFullEnumerationNeededUpload);
                        callbacks.ItemChangeSkipped += new EventHandler<ItemChangeSkippedEventArgs>(OnItemChangeSkippedUpload);
                        callbacks.ItemChanging += new EventHandler<ItemChangingEventArgs>(OnItemChangingUpload);
                        callbacks.ItemConflicting += new EventHandler<ItemConflictingEventArgs>(OnItemConflictingUpload);
                        callbacks.ItemConstraint += new EventHandler<ItemConstraintEventArgs>(OnItemConstraintUpload);
                        callbacks.ProgressChanged += new EventHandler<SyncStagedProgressEventArgs>(OnProgressChangedUpload);

                        //If the context tells us we are batching enumerate the downloaded batch files and apply each one to the local client
                        if (context.IsDataBatched)
                        {
                            // The batch names come from storage, not from the context. They are
                            // applied in the order this enumeration yields them.
                            var batchFiles = syncStorage.GetBatchFiles(SyncServiceInfo.JobId);

                            logger.LogInformation("Worker role is going to apply:{0} batches from blob container:{1}", batchFiles.Count(), syncStorage.GetPath(SyncServiceInfo.JobId));

                            // With three files, batchNumber takes the values 1, 2 and 3, and only
                            // the third equals batchTotal and is marked last. With zero files the
                            // loop body never runs, nothing is applied, and the job still reaches
                            // Complete.
                            int batchNumber = 0;
                            int batchTotal = batchFiles.Count();
                            foreach (var batchItem in batchFiles)
                            {
                                batchNumber++;

                                //Always make sure that we aren't going to think this batch is the last one
                                context.IsLastBatch = false;

                                //Calculate the local batch item path
                                var localBatchSpec = Path.Combine(batchFolder, batchItem);

                                //Setup the batch on the context
                                context.BatchFileName = localBatchSpec;

                                //Create an empty change batch
                                ChangeBatch changeBatch = new ChangeBatch(sqlSyncProvider.IdFormats, new SyncKnowledge(), new ForgottenKnowledge());

                                //Download the batch file from the blob to the temp folder
                                using (var fileStream = new FileStream(localBatchSpec, FileMode.Create))
                                {
                                    // The using block closes the file before ProcessChangeBatch
                                    // reads it through context.BatchFileName. The stored name is
                                    // joined to batchFolder, so the file lands in the per-job
                                    // folder that the finally deletes.
                                    syncStorage.DownloadBatchFileToStream(SyncServiceInfo.JobId, batchItem, fileStream);
                                }

                                //If this is the last batch in the enumerated collection set the flag on the context and changebatch objects
                                if (batchNumber == batchTotal)
                                {
                                    // Both the context and the change batch carry the last flag.
                                    // The reset at the top of each pass matters because one
                                    // context object, deserialized from storage, is reused for
                                    // every batch, and any true it arrived with must not reach an
                                    // earlier batch.
                                    context.IsLastBatch = true;
                                    changeBatch.SetLastBatch();
                                }

                                //Apply the change batch
                                sqlSyncProvider.ProcessChangeBatch(ConflictResolutionPolicy.ApplicationDefined, changeBatch, context, callbacks, stats);

                                logger.LogDebug("Worker role applied change batch {0}", Path.GetFileName(batchItem));
                            }
                        }
                        else
                        {
                            //There are no batches to do we can just force a last batch setting
                            ChangeBatch changeBatch = new ChangeBatch(sqlSyncProvider.IdFormats, new SyncKnowledge(), new ForgottenKnowledge());
                            // No batch files are read on this path, so whatever ProcessChangeBatch
                            // applies must come from the deserialized context. The empty batch is
                            // marked last because this is the only call.
                            changeBatch.SetLastBatch();

                            sqlSyncProvider.ProcessChangeBatch(ConflictResolutionPolicy.ApplicationDefined, changeBatch, context, callbacks, stats);

                            logger.LogDebug("Worker role applied change batch for non-batching sync");
                        }

                        //Update the jobs stats
                        syncStorage.SetChangesApplied(SyncServiceInfo.JobId, stats.ChangesApplied);
                        // These writes run only after every batch has been processed without an
                        // exception. An earlier exception skips them, and the catch records Failed
                        // instead of Complete.
                        syncStorage.SetChangesFailed(SyncServiceInfo.JobId, stats.ChangesFailed);

                        //Update the job status
                        syncStorage.SetStatus(SyncServiceInfo.JobId, SyncJobStatus.Complete);
                    }
                }
                finally
                {
                    //Cleanup the working directory
                    if (batchFolder != null && Directory.Exists(batchFolder)) Directory.Delete(batchFolder, true);

                    // Runs after the using block has already disposed the connection. The folder
                    // and its downloaded batch files are removed whether or not applying
                    // succeeded.
                    if (sqlSyncProvider != null) sqlSyncProvider.Dispose();
                }

                logger.LogInformation("Worker role finished applying batches for upload job:{0}", SyncServiceInfo.JobId.ToString());
            }
            catch (Exception e)
            {
                // The exception is not rethrown. The caller sees a normal return and learns of the
                // failure only from the Failed status in storage.
                logger.LogError(e, "Worker role failed to apply batches for upload job:{0}", SyncServiceInfo.JobId.ToString());

                syncStorage.SetStatus(SyncServiceInfo.JobId, SyncJobStatus.Failed);
            }
        }

        /// <summary>
        /// Each logging handler writes its own method name, taken by reflection (for example
        /// "OnSyncProgressUpload"), and the event args' ToString at trace level. The handlers are
        /// virtual so that a subclass can react to an event instead of only logging it.
        /// </summary>
        protected virtual void OnSyncProgressUpload(object sender, DbSyncProgressEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnSyncPeerOutdatedUpload(object sender, DbOutdatedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnSelectingChangesUpload(object sender, DbSelectingChangesEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnChangesSelectedUpload(object sender, DbChangesSelectedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnBatchSpooledUpload(object sender, DbBatchSpooledEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnBatchAppliedUpload(object sender, DbBatchAppliedEventArgs e)
        {
            // This is the only upload event logged above trace level. It reports progress as the
            // current batch number against the total the provider expects.
            logger.LogInformation("BatchApplied {0} of {1}", e.CurrentBatchNumber, e.TotalBatchesToApply);
        }

        protected virtual void OnApplyMetadataFailedUpload(object sender, ApplyMetadataFailedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnApplyingChangesUpload(object sender, DbApplyingChangesEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnChangesAppliedUpload(object sender, DbChangesAppliedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnApplyChangeFailedUpload(object sender, DbApplyChangeFailedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        /// <summary>
        /// Chooses between retrying and throwing on a dropped connection. RetryCount values 0
        /// through 9 ask the provider to retry, and 10 or more make it throw, which the catch in
        /// SyncProcUpload turns into Failed.
        /// </summary>
        protected virtual void OnDbConnectionFailureUpload(object sender, DbConnectionFailureEventArgs e)
        {
            if (e.RetryCount < 10)
            {
                e.Action = DbConnectionFailureAction.Retry;
            }
            else
            {
                e.Action = DbConnectionFailureAction.ThrowException;
            }
        }
        /// <summary>
        /// These OnDC handlers serve the provider's DestinationCallbacks. They are distinct from
        /// the On…Upload item handlers further down, which serve the callbacks object passed to
        /// ProcessChangeBatch.
        /// </summary>
        protected virtual void OnDCProgressChangedUpload(object sender, SyncStagedProgressEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemConstraintUpload(object sender, ItemConstraintEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemChangingUpload(object sender, ItemChangingEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemConflictingUpload(object sender, ItemConflictingEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemChangeSkippedUpload(object sender, ItemChangeSkippedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCFullEnumerationNeededUpload(object sender, FullEnumerationNeededEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        /// <summary>
        /// These handlers belong to the SyncCallbacks instance that SyncProcUpload builds and
        /// passes into every ProcessChangeBatch call.
        /// </summary>
        protected virtual void OnProgressChangedUpload(object sender, SyncStagedProgressEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnItemConstraintUpload(object sender, ItemConstraintEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnItemChangingUpload(object sender, ItemChangingEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnItemConflictingUpload(object sender, ItemConflictingEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnItemChangeSkippedUpload(object sender, ItemChangeSkippedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnFullEnumerationNeededUpload(object sender, FullEnumerationNeededEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }
        #endregion
        #region DownloadSync

        /// <summary>
        /// Status moves from PreparingBatches to Complete once the first batch, the context and any
        /// further batch files are stored. Any exception ends in the catch below, which sets Failed
        /// and does not rethrow.
        /// </summary>
        public virtual void SyncProcDownload()
        {
            try
            {
                logger.LogInformation("DownloadSync - Starting download job:{0}", SyncServiceInfo.JobId.ToString());

                //Prepare to generate the outgoing change batches
                syncStorage.SetStatus(SyncServiceInfo.JobId, SyncJobStatus.PreparingBatches);

                // Unlike the upload path, the folder path is always built and never null, so the
                // finally only has to check that the folder exists.
                var batchFolder = Path.Combine(TempDirectory, SyncServiceInfo.JobId.ToString());
                SqlSyncProvider sqlSyncProvider = null;

                try
                {
                    using (var conn = syncSqlConnectionFactory.NewConnection)
                    {
                        var scopeID = string.Format("{0}_{1}", syncStorage.GetPrefix(SyncServiceInfo.JobId), syncStorage.GetScope(SyncServiceInfo.JobId));
                        sqlSyncProvider = syncSqlSyncProviderFactory.NewSqlSyncProvider(scopeID, conn);

                        //Setup events
                        sqlSyncProvider.ApplyChangeFailed += new EventHandler<DbApplyChangeFailedEventArgs>(OnApplyChangeFailedDownload);
                        sqlSyncProvider.ApplyingChanges += new EventHandler<DbApplyingChangesEventArgs>(OnApplyingChangesDownload);
                        sqlSyncProvider.ApplyMetadataFailed += new EventHandler<ApplyMetadataFailedEventArgs>(OnApplyMetadataFailedDownload);
                        sqlSyncProvider.BatchApplied += new EventHandler<DbBatchAppliedEventArgs>(OnBatchAppliedDownload);
                        sqlSyncProvider.BatchSpooled += new EventHandler<DbBatchSpooledEventArgs>(OnBatchSpooledDownload);
                        sqlSyncProvider.ChangesApplied += new EventHandler<DbChangesAppliedEventArgs>(OnChangesAppliedDownload);
                        sqlSyncProvider.ChangesSelected += new EventHandler<DbChangesSelectedEventArgs>(OnChangesSelectedDownload);
                        // On this path the connection-failure event only logs, whereas
                        // OnDbConnectionFailureUpload sets a retry or throw action.
                        sqlSyncProvider.DbConnectionFailure += new EventHandler<DbConnectionFailureEventArgs>(OnDbConnectionFailureDownload);
                        sqlSyncProvider.SelectingChanges += new EventHandler<DbSelectingChangesEventArgs>(OnSelectingChangesDownload);
                        sqlSyncProvider.SyncPeerOutdated += new EventHandler<DbOutdatedEventArgs>(OnSyncPeerOutdatedDownload);
                        sqlSyncProvider.SyncProgress += new EventHandler<DbSyncProgressEventArgs>(OnSyncProgressDownload);                        
                        sqlSyncProvider.DestinationCallbacks.FullEnumerationNeeded += new EventHandler<FullEnumerationNeededEventArgs>(OnDCFullEnumerationNeededDownload);
                        sqlSyncProvider.DestinationCallbacks.ItemChangeSkipped += new EventHandler<ItemChangeSkippedEventArgs>(OnDCItemChangeSkippedDownload);
                        sqlSyncProvider.DestinationCallbacks.ItemChanging += new EventHandler<ItemChangingEventArgs>(OnDCItemChangingDownload);
                        sqlSyncProvider.DestinationCallbacks.ItemConflicting += new EventHandler<ItemConflictingEventArgs>(OnDCItemConflictingDownload);
                        sqlSyncProvider.DestinationCallbacks.ItemConstraint += new EventHandler<ItemConstraintEventArgs>(OnDCItemConstraintDownload);
                        sqlSyncProvider.DestinationCallbacks.ProgressChanged += new EventHandler<SyncStagedProgressEventArgs>(OnDCProgressChangedDownload);

                        // The folder must exist and be set as BatchingDirectory before
                        // BeginSession and GetChangeBatch. WriteBatchFileToBlob later opens the
                        // batch files named by the context from this directory.
                        Directory.CreateDirectory(batchFolder);
                        sqlSyncProvider.BatchingDirectory = batchFolder;

                        //Begin the Sync Provider GetChanges session
                        sqlSyncProvider.BeginSession(SyncProviderPosition.Local, null);

                        //Get the remote client's destination knowledge (ie what changes it already has)
                        SyncKnowledge destinationKnowledge;
                        using (MemoryStream knowledgeStream = new MemoryStream())
                        {
                            // This knowledge describes what the remote side already holds. It is
                            // deserialized with the provider's IdFormats, so the provider must
                            // exist first. ToArray copies the whole buffer regardless of the
                            // stream position.
                            syncStorage.DownloadDestinationKnowledgeToStream(SyncServiceInfo.JobId, knowledgeStream);

                            knowledgeStream.Seek(0, SeekOrigin.Begin);
                            destinationKnowledge = SyncKnowledge.Deserialize(sqlSyncProvider.IdFormats, knowledgeStream.ToArray());
                        }

                        //Get the batch size
                        uint batchSize = syncStorage.GetBatchSize(SyncServiceInfo.JobId);

                        //Get the first batch
                        BinaryFormatter b = new BinaryFormatter();
                        object state;
                        // The out state is the provider's DbSyncContext for this batch. The cast
                        // throws InvalidCastException if it is anything else, and the catch turns
                        // that into Failed.
                        ChangeBatch changeBatch = sqlSyncProvider.GetChangeBatch(batchSize, destinationKnowledge, out state);
                        DbSyncContext context = (DbSyncContext)state;

                        //Persist the batching flag on the context
                        syncStorage.SetIsBatched(SyncServiceInfo.JobId, context.IsDataBatched);

                        //inform that changes aren't ready
                        syncStorage.SetBatchesReady(SyncServiceInfo.JobId, false);

                        // BatchesReady stays false from the line above until the last batch file
                        // has been uploaded, so a reader of the job record can tell a partial set
                        // from a complete one.
                        using (MemoryStream batchStream = new MemoryStream())
                        {
                            //Serialise the first change batch to blob storage and set it on the sync record in the db
                            b.Serialize(batchStream, changeBatch);
                            batchStream.Seek(0, SeekOrigin.Begin);
                            syncStorage.UploadChangeBatchFromStream(SyncServiceInfo.JobId, batchStream);
                        }

                        //Serialise the context to the blob
                        using (MemoryStream contextStream = new MemoryStream())
                        {
                            // The context goes into the change-data slot, which SyncProcUpload
                            // reads back as a DbSyncContext for its jobs. The same formatter
                            // serializes both the change batch and the context.
                            b.Serialize(contextStream, state);
                            contextStream.Seek(0, SeekOrigin.Begin);
                            syncStorage.UploadChangeDataFromStream(SyncServiceInfo.JobId, contextStream);
                        }

                        //Check to see if the sync provider has decided that we need to batch.   If this is the case upload the rest of the change batches to blob storage
                        if (context.IsDataBatched)
                        {
                            //Write the just completed batch to blob
                            logger.LogTrace("Writing download batch file to blob storage: {0} {1}", SyncServiceInfo.JobId.ToString(), context.BatchFileName);
                            // When batching, the first batch's file sits in the batching
                            // directory, so it is uploaded here before the loop fetches the rest.
                            WriteBatchFileToBlob(context);

                            // With three batches, the first comes from the call above and the loop
                            // runs twice; the second call returns a batch whose IsLastBatch is
                            // true. If the first batch is already last, the loop is skipped.
                            while (changeBatch.IsLastBatch == false)
                            {
                                changeBatch = sqlSyncProvider.GetChangeBatch(batchSize, destinationKnowledge, out state);
                                context = (DbSyncContext)state;

                                //Write the just completed batch to blob
                                logger.LogTrace("Writing download batch file to blob storage: {0} {1}", SyncServiceInfo.JobId, context.BatchFileName);
                                // Each pass reuses the same destination knowledge and batch size,
                                // and the provider decides what goes into each batch.
                                WriteBatchFileToBlob(context);
                            }
                        }

                        //Inform that all changes are ready
                        syncStorage.SetBatchesReady(SyncServiceInfo.JobId, true);

                        //Update the job status
                        syncStorage.SetStatus(SyncServiceInfo.JobId, SyncJobStatus.Complete);
                    }
                }
                finally
                {
                    //Cleanup the working directory
                    if (batchFolder != null && Directory.Exists(batchFolder)) Directory.Delete(batchFolder, true);

                    // The folder is deleted only after every batch file has been uploaded or an
                    // exception has stopped the work, so each file is read before the folder is
                    // removed.
                    if(sqlSyncProvider != null) sqlSyncProvider.Dispose();
                }

                logger.LogInformation("Worker role finished preparing batches for download job:{0}", SyncServiceInfo.JobId.ToString());
            }
            catch (Exception e)
            {
                // The exception is passed as a message argument rather than as the exception
                // parameter, so it appears in the text through its ToString.
                logger.LogError("Worker role failed to prepare batches for download job:{0}, Exception:{1}", SyncServiceInfo.JobId.ToString(), e);

                syncStorage.SetStatus(SyncServiceInfo.JobId, SyncJobStatus.Failed);
            }
        }

        /// <summary>
        /// Copies the batch file named by the context from the local batching directory to storage,
        /// then updates the job's batching flags.
        /// </summary>
        private void WriteBatchFileToBlob(DbSyncContext context)
        {
            //We need to copy the batch to the blob storage
            var localBatchSpec = context.BatchFileName;
            // Only the file name, without its local folder, becomes the stored name of the batch.
            var batchItem = Path.GetFileName(localBatchSpec);

            // FileMode.Open throws if the provider has not left a file at that path. The exception
            // reaches the catch in SyncProcDownload, which sets Failed.
            using (Stream fileStream = new FileStream(localBatchSpec, FileMode.Open))
            {
                syncStorage.UploadBatchFileFromStream(SyncServiceInfo.JobId, batchItem, fileStream);
            }

            // The log entry and both flags follow the upload, so the job record never announces a
            // batch that is not yet stored. The last-batch flag is set only when this context is
            // the final one.
            logger.LogDebug("Sync batch {0} is ready for downloading", batchItem);

            //Set the batched flag on the record so the client knows that it can begin applying the changes
            syncStorage.SetIsBatched(SyncServiceInfo.JobId, true);

            //If this is the last batch we set the flag on the record
            if (context.IsLastBatch)
                syncStorage.SetIsLastBatch(SyncServiceInfo.JobId, true);
        }

        /// <summary>
        /// Each download handler logs its method name and the event args at trace level, as on the
        /// upload side, and is virtual so that a subclass can replace it.
        /// </summary>
        protected virtual void OnSyncProgressDownload(object sender, DbSyncProgressEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnSyncPeerOutdatedDownload(object sender, DbOutdatedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnSelectingChangesDownload(object sender, DbSelectingChangesEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        /// <summary>
        /// Only logs, unlike OnDbConnectionFailureUpload, and leaves the event's action as the
        /// provider set it.
        /// </summary>
        protected virtual void OnDbConnectionFailureDownload(object sender, DbConnectionFailureEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnChangesSelectedDownload(object sender, DbChangesSelectedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnChangesAppliedDownload(object sender, DbChangesAppliedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnBatchSpooledDownload(object sender, DbBatchSpooledEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnBatchAppliedDownload(object sender, DbBatchAppliedEventArgs e)
        {
            // This is the only download event logged at Information, with the current batch number
            // against the expected total.
            logger.LogInformation("BatchApplied {0} of {1}", e.CurrentBatchNumber, e.TotalBatchesToApply);
        }

        protected virtual void OnApplyMetadataFailedDownload(object sender, ApplyMetadataFailedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnApplyingChangesDownload(object sender, DbApplyingChangesEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnApplyChangeFailedDownload(object sender, DbApplyChangeFailedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        /// <summary>
        /// These OnDC download handlers serve the provider's DestinationCallbacks events and only
        /// log them.
        /// </summary>
        protected virtual void OnDCProgressChangedDownload(object sender, SyncStagedProgressEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemConstraintDownload(object sender, ItemConstraintEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemChangingDownload(object sender, ItemChangingEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemConflictingDownload(object sender, ItemConflictingEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCItemChangeSkippedDownload(object sender, ItemChangeSkippedEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }

        protected virtual void OnDCFullEnumerationNeededDownload(object sender, FullEnumerationNeededEventArgs e)
        {
            logger.LogTrace("{0} {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Binds the types of stored change data (a sync context or change batch) to the Sync Framework's own
    /// types only, so that stored bytes can name no other type to be built.
    /// </summary>
    internal sealed class SyncDataBinder : SerializationBinder
    {
        /// <summary>
        /// Returns a type found by its full name, searching the assembly of DbSyncContext first and
        /// then that of ChangeBatch. The assemblyName argument plays no part in the lookup and
        /// appears only in the error message.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = typeof(DbSyncContext).Assembly.GetType(typeName) ?? typeof(ChangeBatch).Assembly.GetType(typeName);
            // Assembly.GetType returns null for a name it does not hold, so a name found in
            // neither assembly ends deserialization with this exception.
            if (type == null) throw new SerializationException(string.Format("{0}, {1} is not a sync data type", typeName, assemblyName));
            return type;
        }
    }
}
