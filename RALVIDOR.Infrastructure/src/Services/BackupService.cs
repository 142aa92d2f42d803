using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Core.Util;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Infrastructure.Views;
using RALVIDOR.Infrastructure.ViewModels;


namespace RALVIDOR.Infrastructure.Services
{

    /// <summary>
    /// This service class wraps up any backup service we might need in the kiosk.
    /// 
    /// There is an incremental backup event and a full backup event.
    /// 
    /// The incremental event will perform a backup of only the current day's list of matches.  This gets called
    /// frequently throughout the system when updates happen so we are always sure to capture the most current state
    /// of the equipment on the system.
    /// 
    /// The full backup event, backs up everything (schedule plus matches) for the event so that we get a current
    /// snapshot of the event status from within RALVIDOR.
    /// 
    /// The files are dropped in the configured directory in SQL Server's folder.  This is the recommended directory
    /// to backup from for SQL Server.
    /// 
    /// </summary>
    public class BackupService : IBackupService
    {
        #region "Members"

        /// <summary>
        /// Incremental file names begin with this prefix. The cleanup and the count done at startup
        /// both find incremental files by looking for this text, so changing it leaves older
        /// incremental files behind and they will not be counted.
        /// </summary>
        public const string BACKUP_INCR_NAME_START = "RALVIDOR_INCR_";   //Incremental backups follow RALVIDOR_INCR_HOUSTON_2012_4_5_1500.bak
        public const string BACKUP_FULL_NAME_START = "RALVIDOR_FULL_";   //Full backups follow RALVIDOR_FULL_HOUSTON_2012_4_5_1500.bak

        //These timeouts are in seconds (for the SQL backup) and should be less than the timers below
        private const int BACKUP_INCR_TIMEOUT_SECS = 60;
        /// <summary>
        /// This is passed to the data service as the timeout for a SQL backup. The system backup
        /// also uses this value.
        /// </summary>
        private const int BACKUP_FULL_TIMEOUT_SECS = 210;

        /// <summary>
        /// A background job counts up to this number of incremental backups. The next call after
        /// that runs a full backup instead and sets the count back to 0. With 4, calls one to four
        /// are incremental and the fifth is a full backup.
        /// </summary>
        private const int MAX_INCREMENTAL_BACKUPS = 4;  //The max number of incremental backups we will perform between full backups.

        private string currentUsbBackupLocation;
        private string currentHddBackupLocation;
        private bool usbBackupIsOnLocalDrive;
        private bool backupInProgress;

        //This pointer keeps track of the incremental backup count we've made between the full backups.  This value will eventually roll over and reset to 0
        private int countOfIncrementalBackups;

        private ISettingsDataService settingsService;
        private Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
        private Func<FieldTypes, Uri, IMatchDataService> eventService;
        private IInfrastructureHubClient hubClient;
        private IRegionManager regionManager;
        private IMessageBoxService messageBox;
        private ILogger logger;
        private FieldTypes fieldType;
        private Uri primaryFieldUri;

        #endregion

        /// <summary>
        /// Constructor for the BackupService object.  Sets up the timers.  The timers should not match or they will try to execute simmultainously.
        /// If there's a backup going on, the backup should not execute on the queued timer event.  Thus, the offset of the Full and Incremental timer.
        /// </summary>
        /// <param name="settingsService"></param>
        /// <param name="eventService"></param>
        public BackupService(
            ISettingsWithNotifyDataService settingsServiceParam, 
            Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam, 
            Func<FieldTypes, Uri, IMatchDataService> eventServiceParam, 
            IInfrastructureHubClient hubClientParam, 
            IRegionManager regionManagerPram, 
            IMessageBoxService messageBoxParam, 
            ILogger<BackupService> loggerParam)
        {
            settingsService = settingsServiceParam;
            systemService = systemServiceParam;
            eventService = eventServiceParam;
            hubClient = hubClientParam;
            regionManager = regionManagerPram;
            messageBox = messageBoxParam;
            logger = loggerParam;

            fieldType = settingsService.FieldType;
            primaryFieldUri = new Uri("http://" + settingsService.PrimaryFieldConnectionString);

            currentUsbBackupLocation = settingsService.USBDatabaseBackupDirectory;
            currentHddBackupLocation = settingsService.HDDDatabaseBackupDirectory;

            //Determines if this is on a machine's local disk
            isRestrictedBackupLocation(currentUsbBackupLocation);

            //So when the application starts, we don't want to wipe out the previous backups if we started an event,
            //backed up, then something happened and we had to restart the Kiosk.  The best we know without consulting
            //the backups is to just see if there are any backups and if so, set the counter to the count we have.
            //The assumption is that the incremental counter will catch up and replace oldest backups with new ones.  

            this.countOfIncrementalBackups = countCurrentIncrementalBackups();

            //Now try to connect the client
            HubClientConnected();
        }

        private void HubClientClosed(Exception obj)
        {
            
        }

        private void HubClientConnected()
        {
            
        }

        #region "Public Methods"

        /// <summary>
        /// Wrapper for the incremental backup which runs under a BackgroundWorker thread.  Because the event store can get large pretty quickly, we are trying to keep
        /// backup operation as unblocking as possible, but just to be sure, we do not allow more than 1 backup to happen at a time.  Fortunately, the task queue in the background
        /// workgroup will serve to queue operations.
        /// 
        /// The Backup algorithm counts the number of incremental backups we perform.  Once we've reached the maximum count, a full backup will be performed.  The full backup will
        /// trash all the incremental since it includes all the info that the incremental backups had and is complete.  Once the full backup is executed, the incremental count
        /// will reset and will start incrementing again.
        /// </summary>
        /// <returns>The absolute path to the backup file.  Note that if the backup was transferred to USB, this will be the path to that file anyway since the files are the same.</returns>
        public string IncrementalBackupEventLocal()
        {
            // Nothing happens unless no backup is running. Even when a call is skipped, it still
            // returns the current USB location.
            if (!backupInProgress)
            {
                //If the backup directory you specified is on the local disk of the server machine, please warn the user.  That would not be acceptable if the operator
                //wants to walk off with a USB drive or something.
                if (usbBackupIsOnLocalDrive)
                {
                    messageBox.ShowWarning("Your USB Backup Location is on the machine's local disk. A backup will still be performed, but please change your backup location to a USB drive at your convenience.", MessageBoxButton.OK);
                }

                //If there's no Backup directory then set it via the backup options
                usbBackupLocationIsset();

                // The status is shown as in progress on the UI thread before the worker starts.
                // The completion handler always sets it back.
                setBackupStatus(true);
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(incrementalBackupEventLocal_doWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(incrementalBackupEventLocal_RunWorkerCompleted);
                backupInProgress = true;
                worker.RunWorkerAsync();
            }

            return currentUsbBackupLocation;
        }

        private void incrementalBackupEventLocal_doWork(object sender, DoWorkEventArgs args)
        {
            // The flag is set again on the worker thread. It is already set before the worker
            // starts, so a second call cannot get through.
            backupInProgress = true;

            logger.LogDebug("Incremental Backup Started");

            //Get count of incremental backups and see if we need to do an incremental or if we need to dump the incrementals and do a full.
            //Recall that a full backup contains all the old incrementals already so we don't have to store them anymore.
            if (++this.countOfIncrementalBackups > MAX_INCREMENTAL_BACKUPS)
            {
                logger.LogDebug("Full Backup Started due to Incremental Backup Count Exceeded");
                this.doFullBackupEvent();
                countOfIncrementalBackups = 0;      //reset the counter after a full has been performed
            }
            else
            {
                this.doIncrementalBackup();
            }
        }

        private void incrementalBackupEventLocal_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            if (args.Error == null)
            {
                logger.LogDebug("Incremental Backup Success");
                setBackupStatus(false);
                hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Incremental);
            }
            else
            {
                logger.LogDebug("Incremental Backup ERROR");
                setBackupStatus(false, true);
                // A failed incremental job is reported with the same state as a failed full
                // backup.
                hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Failed);      // there was an error. so that's a failure notification
            }

            // The flag is cleared only after the status and progress have been reported. Until
            // then, no new backup can start.
            backupInProgress = false;
        }

        /// <summary>
        /// Wrapper for the backup which runs under a BackgroundWorker thread.  Because the event store can get large pretty quickly, we are trying to keep
        /// backup operation as unblocking as possible, but just to be sure, we do not allow more than 1 backup to happen at a time.  Fortunately, the task queue in the background
        /// threa will serve to queue operations.
        /// </summary>
        /// <returns>The absolute path to the backup file.  Note that if the backup was transferred to USB, the return value will still be the path to the HDD file, due to path rules.
        /// </returns>
        public string FullBackupEventLocal()
        {
            if (!backupInProgress)
            {
                //If the backup directory you specified is on the local disk of the server machine, please warn the user.  That would not be acceptable if the operator
                //wants to walk off with a USB drive or something.
                if (usbBackupIsOnLocalDrive)
                {
                    messageBox.ShowWarning("Your USB Backup Location is on the machine's local disk. We will still perform a backup, but please change your backup location to a USB drive at your convenience.", MessageBoxButton.OK);
                }


                //If there's no Backup directory then set it via the backup options
                usbBackupLocationIsset();


                setBackupStatus(true);
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(fullBackupEventLocal_doWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(fullBackupEventLocal_RunWorkerCompleted);
                messageBox.ShowBusy(true);
                (Application.Current.MainWindow as IShellView).ShowBusy = true;
                backupInProgress = true;
                worker.RunWorkerAsync();
            }

            return currentUsbBackupLocation;
        }

        private void fullBackupEventLocal_doWork(object sender, DoWorkEventArgs args)
        {
            backupInProgress = true;

            logger.LogDebug("Full Event Backup Started");

            //Wrapper for the called doFullBackupEvent so that we can count backups if desired
            doFullBackupEvent();
        }

        private void fullBackupEventLocal_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            (Application.Current.MainWindow as IShellView).ShowBusy = false;
            messageBox.ShowBusy(false);
            if (args.Error == null)
            {
                logger.LogDebug("Full Event Backup Success");
                setBackupStatus(false);
                hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Full);
            }
            else
            {
                logger.LogDebug("Full Event Backup ERROR");
                setBackupStatus(false, true);
                messageBox.ShowError("BACKUP: There was an error while completing an full event backup.", args.Error);
                hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Failed);      // there was an error. so that's a failure notification
            }

            backupInProgress = false;
        }

        /// <summary>
        /// Wrapper for the backup which runs under a BackgroundWorker thread.  Because the event store can get large pretty quickly, we are trying to keep
        /// backup operation as unblocking as possible, but just to be sure, we do not allow more than 1 backup to happen at a time.  Fortunately, the task queue in the background
        /// threa will serve to queue operations.
        /// </summary>
        /// <returns>The absolute path to the backup file.  Note that if the backup was transferred to USB, the return value will still be the path to the HDD file, due to path rules.
        /// </returns>
        public string FullBackupSystemLocal()
        {
            if (!backupInProgress)
            {
                //If the backup directory you specified is on the local disk of the server machine, please warn the user.  That would not be acceptable if the operator
                //wants to walk off with a USB drive or something.
                if (usbBackupIsOnLocalDrive)
                {
                    messageBox.ShowWarning("Your USB Backup Location is on the machine's local disk. We will still perform a backup, but please change your backup location to a USB drive at your convenience.", MessageBoxButton.OK);
                }


                //If there's no Backup directory then set it via the backup options
                usbBackupLocationIsset();


                setBackupStatus(true);
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(fullBackupSystemLocal_doWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(fullBackupSystemLocal_RunWorkerCompleted);
                messageBox.ShowBusy(true);
                (Application.Current.MainWindow as IShellView).ShowBusy = true;
                backupInProgress = true;
                worker.RunWorkerAsync();
            }

            return currentUsbBackupLocation;
        }

        private void fullBackupSystemLocal_doWork(object sender, DoWorkEventArgs args)
        {
            backupInProgress = true;

            logger.LogDebug("Full System Backup Started");

            //Wrapper for the called doFullBackupSystem so that we can count backups if desired
            doFullBackupSystem();
        }

        private void fullBackupSystemLocal_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            (Application.Current.MainWindow as IShellView).ShowBusy = false;
            messageBox.ShowBusy(false);
            if (args.Error == null)
            {
                logger.LogDebug("Full System Backup Success");
                setBackupStatus(false);
                hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Full);
            }
            else
            {
                logger.LogDebug("Full System Backup ERROR");
                setBackupStatus(false, true);
                messageBox.ShowError("BACKUP: There was an error while completing an full system backup.", args.Error);
                hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Failed);      // there was an error. so that's a failure notification
            }

            backupInProgress = false;
        }

        /// <summary>
        /// Backs up the full event data to a file, zips that file and the logs folder and the uploads to the cloud via Azure blob upload
        /// Has consequences in case others are uploading to cloud
        /// </summary>
        /// <returns></returns>
        public async Task FullArchiveUploadToCloud()
        {
            await hubClient.BackupProgress(BackupStateChanged.ArchiveUploadStarted);

            //Create the backup file and get the file path
            string outputFileName = doFullBackupEvent();

            //Get current event code for the names
            var currentEvent = systemService(fieldType, primaryFieldUri).CurrentlyActiveEventCode;

            // This check runs after the event code has been read. doFullBackupEvent logs its
            // failures and throws them on to this caller.
            // An empty path is a hard failure here.
            if (string.IsNullOrEmpty(outputFileName))
                throw new Exception("Database backup failed");

            //Create a new temporary directory containing RALVIDOR and other subfolders
            var tempPath = Path.GetTempPath();
            var tempRALVIDORFolder = tempPath + "RALVIDOR_Uploads";
            if (!Directory.Exists(tempRALVIDORFolder))
                Directory.CreateDirectory(tempRALVIDORFolder);
            else
            {
                // The temp folder is deleted and made again, so files left by an earlier archive
                // do not end up in this zip.
                Directory.Delete(tempRALVIDORFolder, true);
                Directory.CreateDirectory(tempRALVIDORFolder);
            }

            var tempMatchesFile = $"{tempRALVIDORFolder}\\{currentEvent}_{systemService(fieldType, primaryFieldUri).CurrentlyActiveEventYear}_Final.bak";
            File.Copy(outputFileName, tempMatchesFile);

            await hubClient.BackupProgress(BackupStateChanged.ArchiveUploadProgress_AddingLogsToBackup);
            try
            {
                //Get logs from the common application data logs folder
                var logFiles = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\FIRST\\logs\\");
                foreach (var file in logFiles)
                {
                    // Only log files whose names contain "ralvidor." are copied. The match ignores case
                    // because the name is made lower case first.
                    if (file.ToLower().Contains("ralvidor."))
                    {
                        var newFilePath = tempRALVIDORFolder + "\\" + currentEvent + "_" + Path.GetFileName(file);
                        File.Copy(file, newFilePath);
                    }
                }
            }
            catch (Exception e)
            {
                // Missing logs do not stop the archive. It is uploaded without them.
                logger.LogError("Could not collect FIRST log data", e.Message);
            }

            //Create the final zip
            var zipDestination = tempPath + currentEvent + "_Final.zip";
            // ZipFile.CreateFromDirectory throws if the target file already exists, so an old zip
            // is removed first.
            if (File.Exists(zipDestination))
                File.Delete(zipDestination);
            
            System.IO.Compression.ZipFile.CreateFromDirectory(tempRALVIDORFolder, zipDestination);

            //Start asynchronous upload
            var season = systemService(fieldType, primaryFieldUri).CurrentlyActiveEventYear;

            await hubClient.BackupProgress(BackupStateChanged.ArchiveUploadProgress_UploadStarted);

            var blobClient = new CloudBlobClient(new Uri(settingsService.AzureStorageEndpoint), new StorageCredentials(settingsService.AzureAccountName, settingsService.AzureAccountKey));

            //Create the container if it does not exist
            var containerReference = blobClient.GetContainerReference(EventArchiveFormatService.GetArchiveFolderName(season));
            // The container and the blob names come from the season and the event code. A repeat
            // upload for the same event replaces the earlier blob.
            containerReference.CreateIfNotExists();

            var blockBlobReference = containerReference.GetBlockBlobReference(EventArchiveFormatService.GetArchiveFileName(season, currentEvent));
            blockBlobReference.DeleteIfExists();

            // Cleanup the temp folder
            Directory.Delete(tempRALVIDORFolder, true);

            //File size can easily grow to 4 gb and we don't want to run into issues
            blockBlobReference.StreamWriteSizeInBytes = 100 * 1024 * 1024;
            
            // The zip's size is the total used for the progress numbers. For example, 50 MB sent
            // out of 200 MB is shown as "25.00".
            var len = new FileInfo(zipDestination).Length;
            var notification = new AzureBlobEventStatus()
            {
                EventType = AzureBlobEventTypes.ArchiveUpload,
                EventSizeBytes = len
            };

            // A default token is never cancelled, so the upload runs until it finishes or fails.
            var cancelToken = new System.Threading.CancellationToken();
            var progressUpdater = new Progress<StorageProgress>((progress) =>
            {
                notification.EventProgress = ((double)progress.BytesTransferred / (double)len * 100).ToString("0.00");
                hubClient.AzureBlobEventStatusChanged(notification);
            });

            // The local zip is removed only after the upload succeeds. If the upload throws, the
            // zip stays in the temp path.
            await blockBlobReference.UploadFromFileAsync(zipDestination, null, null, null, progressUpdater, cancelToken);
            
            //Delete the local zip file
            if (File.Exists(zipDestination))
                File.Delete(zipDestination);
        }

        #endregion

        /// <summary>
        /// This backs up the event database to the HDD location, then copies it to the USB location
        /// and removes the incremental files in both places. It returns the path on the HDD, and
        /// throws when the backup fails.
        /// </summary>
        private string doFullBackupEvent()
        {
            string backupFileName = "";
            string backupFileNameShort = "";

            //First write out to local
            try
            {
                //The trailing backslash is important so that the SQL Server backup will interpret this to mean
                //the directory and not a file.  This way, the filename getting appended is the correct one.
                backupFileName = Environment.ExpandEnvironmentVariables(currentHddBackupLocation);
                //Now make sure the directory is there.
                Directory.CreateDirectory(backupFileName);
                DateTime now = DateTime.Now;
                string currentEvent = systemService(fieldType, primaryFieldUri).CurrentlyActiveEventCode;
                // The name is made like RALVIDOR_FULL_<event>_2012_4_5_1500.bak. The month and day have
                // no leading zero, and the time is in 24-hour HHmm form.
                backupFileNameShort = string.Format("{0}{1}_{2}_{3}_{4}_{5}.bak", BACKUP_FULL_NAME_START, currentEvent, now.Year, now.Month, now.Day, now.ToString("HHmm"));
                backupFileName = Path.Combine(backupFileName, backupFileNameShort);

                eventService(fieldType, primaryFieldUri).FullBackupEvent(backupFileName, BACKUP_FULL_TIMEOUT_SECS);

                //Look for and delete all earlier Incremental Backup files.
                deleteBackupsMatchingPattern(Environment.ExpandEnvironmentVariables(currentHddBackupLocation), BACKUP_INCR_NAME_START, null);
            }
            catch (Exception ex)
            {
                // A failure here is logged and then passed on to the caller.
                logger.LogError(default(EventId), ex.Message);
                throw;
            }

            try
            {
                //Then write out to backup space (stash)
                if (!string.IsNullOrEmpty(currentUsbBackupLocation))
                {
                    if (!Directory.Exists(currentUsbBackupLocation))
                    {
                        Directory.CreateDirectory(currentUsbBackupLocation);
                    }
                    File.Copy(backupFileName, Path.Combine(currentUsbBackupLocation, backupFileNameShort));

                    //Look for and delete all earlier Incremental Backup files once we've written the new backup file so we don't have history splits.
                    //Pass the name of the file we just wrote so that we don't recursively delete and incomplete backup with the same prefix.
                    deleteBackupsMatchingPattern(currentUsbBackupLocation, BACKUP_INCR_NAME_START, backupFileNameShort);
                }
            }
            catch (IOException ex)
            {
                //Hopefully it can recover if it gets a device full error.  Wipe out all the older incrementals and try it again.
                if (isDiskFullException(ex))
                {
                    deleteBackupsMatchingPattern(currentUsbBackupLocation, BACKUP_INCR_NAME_START, null);
                    
                    //Try to recall the method above and see if we don't hit the same issue
                    File.Copy(backupFileName, Path.Combine(currentUsbBackupLocation, backupFileNameShort));
                }
                else
                {
                    throw ex;
                }
            }

            return backupFileName;
        }

        private void doFullBackupSystem()
        {
            string backupFileName = "";
            string backupFileNameShort = "";

            //First write out to local
            try
            {
                //The trailing backslash is important so that the SQL Server backup will interpret this to mean
                //the directory and not a file.  This way, the filename getting appended is the correct one.
                backupFileName = Environment.ExpandEnvironmentVariables(currentHddBackupLocation);
                //Now make sure the directory is there.
                Directory.CreateDirectory(backupFileName);
                DateTime now = DateTime.Now;
                // System backups use the name RALVIDOR_FULL_SYSTEM_<y>_<m>_<d>_<HHmm>.bak. The
                // incremental cleanup does not touch these files.
                backupFileNameShort = string.Format("{0}SYSTEM_{1}_{2}_{3}_{4}.bak", BACKUP_FULL_NAME_START, now.Year, now.Month, now.Day, now.ToString("HHmm"));
                backupFileName = Path.Combine(backupFileName, backupFileNameShort);

                settingsService.FullBackupSystem(backupFileName, BACKUP_FULL_TIMEOUT_SECS);
            }
            catch (Exception ex)
            {
                logger.LogError(default(EventId), ex.Message);
                throw;
            }

            try
            {
                //Then write out to backup space (stash)
                if (!string.IsNullOrEmpty(currentUsbBackupLocation))
                {
                    if (!Directory.Exists(currentUsbBackupLocation))
                    {
                        Directory.CreateDirectory(currentUsbBackupLocation);
                    }
                    File.Copy(backupFileName, Path.Combine(currentUsbBackupLocation, backupFileNameShort));
                }
            }
            catch (IOException ex)
            {
                // If copying the system backup to USB fails, it is only logged, even when the disk
                // is full.
                logger.LogError(default(EventId), ex.Message);
            }
        }

        private void doIncrementalBackup()
        {
            string backupFileName = "";
            string backupFileNameShort = "";

            try
            {
                //The trailing backslash is important so that the SQL Server backup will interpret this to mean
                //the directory and not a file.  This way, the filename getting appended is the correct one.
                backupFileName = Environment.ExpandEnvironmentVariables(currentHddBackupLocation);
                DateTime now = DateTime.Now;
                string currentEvent = systemService(fieldType, primaryFieldUri).CurrentlyActiveEventCode;
                backupFileNameShort = string.Format("{0}{1}_{2}_{3}_{4}_{5}.bak", BACKUP_INCR_NAME_START, currentEvent, now.Year, now.Month, now.Day, now.ToString("HHmm"));
                backupFileName = Path.Combine(backupFileName, backupFileNameShort);

                eventService(fieldType, primaryFieldUri).IncrementalBackupEvent(backupFileName, BACKUP_INCR_TIMEOUT_SECS);

            }
            catch (SqlException ex)
            {
                // This event id is read from the SqlException data. When it matches, full event
                // and system backups are run in place of the incremental backup, and
                // backupFileName is set to the full backup's path.
                if ((string)ex.Data["HelpLink.EvtID"] == "3035")     // This message is if you're out of room in the differntial, doign a tactcal full backup so that it reset back to zero in case event is marked as elims/playoffs
                {
                    backupFileName = doFullBackupEvent();
                    doFullBackupSystem();
                }
                else
                {
                    throw ex;   // rethrow anything we don't expect
                }

            }

            try
            {
                //Then write out to backup space (stash)
                if (!string.IsNullOrEmpty(currentUsbBackupLocation))
                {
                    if (!Directory.Exists(currentUsbBackupLocation))
                    {
                        Directory.CreateDirectory(currentUsbBackupLocation);
                    }
                    // After the 3035 fallback, backupFileName is the full backup file, but
                    // backupFileNameShort is still the incremental name. That copy is saved on the
                    // USB under the incremental name.
                    File.Copy(backupFileName, Path.Combine(currentUsbBackupLocation, backupFileNameShort));
                }
            }
            catch (IOException ex)
            {
                //Hopefully it can recover if it gets a device full error.  Wipe out all the older incrementals and try it again.
                if (isDiskFullException(ex))
                {
                    deleteBackupsMatchingPattern(currentUsbBackupLocation, BACKUP_INCR_NAME_START, null);
                    logger.LogDebug("incremental database backup error device was full. deleted incrementals and attempting full backup.");

                    // After the incremental files are cleared, a full backup is run instead. That
                    // takes the place of the incremental copy that failed.
                    doFullBackupEvent();
                    
                    //Since we are doing a full backup, no need to continue making the incremental we didn't successfully create
                }
                else
                {
                    throw ex;
                }
            }
        }

        #region "Private Methods"

        private bool isDiskFullException(IOException ex)
        {
            // Only the low 16 bits of the HRESULT are kept, which hold the Win32 error code.
            // ERROR_DISK_FULL gives 112 here.
            int hr = Marshal.GetHRForException(ex) & ((1 << 16) - 1);
            if (hr == 112 /*ERROR_DISK_FULL*/ || hr == 39 /* ERROR_HANDLE_DISK_FULL*/)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks into the given directory and gets rid of any .bak files that match the pattern given.
        /// </summary>
        /// <param name="directory">The directory to scan for deleting.  Full path is not necessary.</param>
        /// <param name="pattern">A pattern to match contained in the backup files that we want to delete.  Should check .bak extension as well.</param>
        private void deleteBackupsMatchingPattern(string directory, string pattern, string exceptionFileName)
        {
            string[] filePaths = Directory.GetFiles(directory);
            foreach (string file in filePaths)
            {
                // The pattern and the excepted file name are both found by substring search on the
                // full path. A directory name that contains the prefix would make every file in it
                // match.
                if (file.Contains(pattern))
                {
                    if (string.IsNullOrEmpty(exceptionFileName) || (!file.Contains(exceptionFileName)))
                        File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Shows the user a dialog to set the USB Backup location if there is no current location set or if the current deosn't exist.
        /// </summary>
        private void usbBackupLocationIsset()
        {
            // A dialog is shown when the location is empty or does not exist. If the user cancels,
            // the location stays as it was and the backup still goes ahead.
            if (string.IsNullOrEmpty(currentUsbBackupLocation) || (!Directory.Exists(currentUsbBackupLocation)))
            {
                BrowseUSBBackupLocation();
            }
        }

        /// <summary>
        /// Shows a folder browser for the user to select which folder to set as the backup directory.  If the user selects a new one, the settings datastore will be updated as will the local property.
        /// After the user chooses a directory, a reference to that directory in memory is returned.
        /// </summary>
        /// <returns>Reference to the directory the user selected or if the user cancelled, to whatever was selected previously.</returns>
        public string BrowseUSBBackupLocation(string currentLocation = "")
        {
            System.Windows.Forms.FolderBrowserDialog browseDir = new System.Windows.Forms.FolderBrowserDialog();
            browseDir.ShowNewFolderButton = true;
            string currBackupDir = currentLocation;

            // The current location is used only to seed the dialog. Callers in this class pass
            // nothing, so the dialog opens with no folder selected.
            if (Directory.Exists(currBackupDir))
            {
                browseDir.SelectedPath = currBackupDir;
            }
            browseDir.Description = "USB Backup Directory";
            if (browseDir.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // This call also updates usbBackupIsOnLocalDrive for the folder chosen. The choice
                // is saved even when the user has been warned.
                if (isRestrictedBackupLocation(browseDir.SelectedPath))
                {
                    messageBox.ShowMessage("Restricted Backup Location", "The backup location you specified is not actually a USB. For maximum safety in case of hardware failure, you should select a USB Backup Location that is not on the machine's main drive (i.e. backup should not be on the " + Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System)) + " drive).", System.Windows.MessageBoxButton.OK);
                }

                settingsService.USBDatabaseBackupDirectory = browseDir.SelectedPath;
                currentUsbBackupLocation = browseDir.SelectedPath;

                // A new device begins with a count of 0. That puts off the next full backup until
                // MAX_INCREMENTAL_BACKUPS more incremental backups have run.
                countOfIncrementalBackups = 0;      // let's start with a full backup anyway.  
                //Reset the count when the user changes the device so that they don't potentially miss an incremental backup which could happen if their graceperiod is short (unlikely) enough.
                return browseDir.SelectedPath;
            }

            //If the user cancelled, return a pointer to the non-cancelled value
            return currentLocation;
        }

        /// <summary>
        /// Determines if the path that is provided is actually on the host machine's main drive defined by the root of the SYSTEM folder.  This should be a path that adminstrators should not use
        /// for backup as this won't help in the case of hardware failure.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool isRestrictedBackupLocation(string path)
        {
            //Get the root of the distribution that Windows is installed to using some environment variables
            string systemDistribution = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System));

            //If the path contains the distribution (Windows drive), give the user a warning.
            if (path.Contains(systemDistribution))
            {
                // The check is substring only and ignores case. A system root of "C:\" marks any
                // path that contains "C:\".
                usbBackupIsOnLocalDrive = true;
                return true;
            }

            usbBackupIsOnLocalDrive = false;
            return false;
        }

        /// <summary>
        /// Adjusts the status information displayed in the Status label in the Status View's display so that the operator can check it periodically for problems.
        /// If the user is in a location other than the StatusRegion, then when they return to the Status View, they will get the update.
        /// </summary>
        /// <param name="backupInProgress">If the backup is currently executing</param>
        /// <param name="backupFailure">If the backup has failed.  If this is true, determines color as failure color.</param>
        private void setBackupStatus(bool backupInProgress, bool backupFailure = false)
        {
            int statusLevel;
            string statusMessage;

            if (backupFailure)
            {
                // The StatusViewModel reads these levels as 0 = updating, 1 = normal, 2 = failure.
                statusLevel = 2;    //Failure status level
                statusMessage = "FAILED. Please manually force backup.";
            }
            else if (backupInProgress)
            {
                statusLevel = 0;    //Updating status level
                statusMessage = "In Progress...";
            }
            else
            {
                statusLevel = 1;    //Normal status level
                statusMessage = "OK";
            }

            var statusView = regionManager.Regions["StatusRegion"].GetView(typeof(Views.Status).FullName) as FrameworkElement;
            // The view is null if it is not in StatusRegion, and then nothing is updated.
            if (statusView != null)
            {
                var statusViewModel = statusView.DataContext as StatusViewModel;
                statusViewModel.BackupStatus = statusLevel;
                statusViewModel.BackupStatusMessage = statusMessage;
            }
        }

        /// <summary>
        /// Looks into the backup directory to see if any backup files have been written there. If so, it counts the number of backups.  This method is used to properly calibrate the 
        /// counter above after an application restart.
        /// </summary>
        /// <returns>The number of incremental backups currently existing in the backup directory.  0 if there are none existing.</returns>
        private int countCurrentIncrementalBackups()
        {
            int count = 0;
            if (!string.IsNullOrEmpty(this.currentUsbBackupLocation))
            {
                try
                {
                    //If there are no files, we run into exceptions trying to query them
                    DirectoryInfo diSource = new DirectoryInfo(currentUsbBackupLocation);
                    // Only the USB location is counted. The HDD location is not.
                    foreach (FileInfo fi in diSource.GetFiles())
                    {
                        // This is a prefix match with case, unlike the substring match used for
                        // deletion.
                        if (fi.Name.StartsWith(BACKUP_INCR_NAME_START))
                        {
                            count++;
                        }
                    }

                }
                catch 
                {
                }
            }

            return count;
        }

        #endregion
    }
}
