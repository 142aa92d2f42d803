/*
 * Shows and refreshes the backup status for the backup settings tab: the chosen USB folder, its
 * free space in megabytes, and the creation times of the newest incremental, full and full-system
 * backup files in both the USB and HDD folders. TabActivated and each SignalR BackupProgress
 * message both lead to updateBackupTimesDisplay, which turns on busy indicators, scans both
 * folders on a BackgroundWorker, and turns the indicators off when the worker completes. Every
 * assignment to USBBackupLocation recomputes the free space. The hub subscription is made in the
 * constructor and released only through Dispose, so progress messages keep arriving until the view
 * model is disposed.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure.Services;
using System.ComponentModel;
using static System.Environment;
using System.Windows.Input;
using RALVIDOR.Settings.Module.Interfaces;
using Microsoft.AspNetCore.SignalR.Client;

namespace RALVIDOR.Settings.Module.ViewModels
{
    public class BackupConfigViewModel : BindableBase, IDisposable
    {
        public ICommand OnUSBBackupLocationBrowseButton { get; private set; }
        public ICommand OnForceFullBackupButton { get; private set; }
        public ICommand OnForceFullSystemBackupButton { get; private set; }

        #region I'm disposable
        /// <summary>Constructor.</summary>
        public BackupConfigViewModel(
            ISettingsController controllerParam,
            IInfrastructureHubClient hubClientParam,
            IBackupService backupServiceParam,
            IMessageBoxService messageBoxParam,
            ILogger<BackupConfigViewModel> loggerParam)
        {
            OnUSBBackupLocationBrowseButton = new DelegateCommand(onUSBBackupLocationBrowse, CanUseButtons);
            OnForceFullBackupButton = new DelegateCommand(onForceFullBackup, CanUseButtons);
            OnForceFullSystemBackupButton = new DelegateCommand(onForceFullSystemBackup, CanUseButtons);

            this.controller = controllerParam;
            this.hubClient = hubClientParam;
            this.backupService = backupServiceParam;
            this.messageBox = messageBoxParam;
            this.logger = loggerParam;

            // Subscribing here means a progress message can arrive as soon as construction
            // finishes; the registration token is kept in onBackupPerformedHandler so Dispose can
            // remove it.
            HubClientRegisterHandlers();
        }


        void HubClientDisposeHandlers()
        {
            // Disposing the token removes the BackupProgress handler from the hub, and nulling it
            // turns a second call into a no-op.
            if (onBackupPerformedHandler != null)
            {
                onBackupPerformedHandler.Dispose();
                onBackupPerformedHandler = null;
            }
        }
        private void HubClientRegisterHandlers()
        {
            // Hub.On returns an IDisposable registration. The delegate is not guaranteed to run on
            // the UI thread, so the work is queued to the WPF dispatcher, because
            // updateBackupTimesDisplay touches the main window and the busy indicators.
            onBackupPerformedHandler = hubClient.Hub.On<RALVIDOR.Base.Enums.BackupStateChanged>("BackupProgress",
                delegate (RALVIDOR.Base.Enums.BackupStateChanged data)
                {
                    Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        OnBackupProgressEvent(data);
                    });
                });

        }

        /// <summary>IDisposable implementation.</summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the finalizer from calling Dispose(false) again after
            // the handler has already been released.
            GC.SuppressFinalize(this);
        }

        /// <summary>Destructor.</summary>
        ~BackupConfigViewModel()
        {
            // Passes false so that no managed objects are touched, since the hub registration may
            // already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Resources to dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the hub handler.
            if (disposing)
            {
                HubClientDisposeHandlers();
            }
        }
        #endregion

        /// <summary>
        /// TabActivated: the RALVIDOR Backup tab has been activated.
        /// </summary>
        public void TabActivated()
        {
            // The location is re-read from the controller each time the tab opens, and the setter
            // recomputes the free space from it.
            USBBackupLocation = controller.GetUSBBackupLocation();
            updateUsbSpaceAvailable();
            // This only starts the asynchronous folder scan, so the times change after this method
            // has returned.
            updateBackupTimesDisplay();
        }

        /// <summary>
        /// onUSBBackupLocationBrowse: USB Backup browse button has been pressed.  Offer
        /// folder selection dialog.
        /// </summary>
        private void onUSBBackupLocationBrowse()
        {
            // The current location is passed in as the starting point, and a null or empty result
            // counts as no selection, so the location stays unchanged.
            var newLocation = this.backupService.BrowseUSBBackupLocation(USBBackupLocation);
            if (!string.IsNullOrEmpty(newLocation))
            {
                updateBackupTimesDisplay();
                USBBackupLocation = newLocation;
            }
        }

        private void onForceFullBackup()
        {
            // Whatever location FullBackupEventLocal returns replaces the displayed USB location,
            // and the setter then refreshes the free-space figure.
            USBBackupLocation =  this.backupService.FullBackupEventLocal();
        }

        private void onForceFullSystemBackup()
        {
            this.backupService.FullBackupSystemLocal();
        }

        /// <summary>
        /// updateBackupTimesDisplay: update the displayed date/times of last USB and HDD backups.
        /// </summary>
        private void updateBackupTimesDisplay()
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(updateBackupTimesDisplay_doWork);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(updateBackupTimesDisplay_RunWorkerCompleted);
            // Both busy indicators are turned on before the worker starts and off again in
            // updateBackupTimesDisplay_RunWorkerCompleted. The main window must implement
            // IShellView, or the cast throws before the scan begins.
            messageBox.ShowBusy(true);
            ((RALVIDOR.Infrastructure.IShellView)Application.Current.MainWindow).ShowBusy = true;
            bgw.RunWorkerAsync();
        }

        private void updateUsbSpaceAvailable()
        {
            // Any failure is swallowed and leaves AvailableSpaceMb at its previous value. Examples
            // are a path whose first character is not a valid drive letter, or a drive that is not
            // ready.
            try
            {
                if (!string.IsNullOrEmpty(USBBackupLocation))
                {
                    // Only the first character is used as the drive letter, so a path such as
                    // E:\Backups queries drive E.
                    var info = new System.IO.DriveInfo(USBBackupLocation.Substring(0, 1));

                    // AvailableFreeSpace is in bytes, so dividing twice by 1024 gives megabytes:
                    // 5368709120 bytes becomes 5120.
                    AvailableSpaceMb = ((info.AvailableFreeSpace / 1024f) / 1024f);
                }
                else
                {
                    // An unset location shows zero free space.
                    AvailableSpaceMb = 0;
                }
            }
            catch { }
        }

        #region backgroundWorker
        /// <summary>BackgroundWorker DoWork: background activity that doesn't involve user I/O.</summary>
        private void updateBackupTimesDisplay_doWork(Object sender, DoWorkEventArgs args)
        {
            // These six are cleared first, so a missing folder or an unmatched prefix leaves them
            // null.
            Times_usbIncremental = null;
            Times_usbFull = null;
            Times_hddIncremental = null;
            Times_hddFull = null;
            Times_usbSystemFull = null;
            Times_hddSystemFull = null;

            bool foundUsbIncremental = false;
            bool foundUsbFull = false;
            bool foundUsbSystemFull = false;

            // The full and incremental prefixes end in the event code, so with code ABC the full
            // prefix is RALVIDOR_FULL_ABC. A null code leaves RALVIDOR_FULL_, which also matches
            // RALVIDOR_FULL_SYSTEM names.
            var searchUsbSystemFull = "RALVIDOR_FULL_SYSTEM";
            var searchUsbFull = "RALVIDOR_FULL_" + CurrentlyActiveEventCode;
            var searchUsbIncremental = "RALVIDOR_INCR_" + CurrentlyActiveEventCode;

            try
            {
                // The USB folder is read from the controller, not from USBBackupLocation. A
                // missing or unreadable folder throws, the empty catch absorbs it, and the HDD
                // scan still runs.
                var backupDir = new System.IO.DirectoryInfo(controller.GetUSBBackupLocation());
                // Files are sorted oldest first and each match overwrites its time, so the value
                // left is the creation time of the newest matching file. For example, INCR files
                // created at 09:00 and 11:00 leave 11:00.
                var backupFiles = backupDir.GetFiles().OrderBy(p => p.CreationTime).ToArray();
                foreach (var item in backupFiles)
                {
                    if (!foundUsbIncremental && item.Name.StartsWith(searchUsbIncremental))
                    {
                        Times_usbIncremental = item.CreationTime;
                    }
                    if (!foundUsbFull && item.Name.StartsWith(searchUsbFull))
                    {
                        Times_usbFull = item.CreationTime;
                    }
                    if (!foundUsbSystemFull && item.Name.StartsWith(searchUsbSystemFull))
                    {
                        Times_usbSystemFull = item.CreationTime;
                    }

                    if (foundUsbFull && foundUsbIncremental && foundUsbSystemFull)
                        break;
                }
            }
            catch { }

            bool foundHddIncremental = false;
            bool foundHddFull = false;
            bool foundHddSystemFull = false;
            try
            {
                // The HDD location may contain environment variables such as %ProgramData%, which
                // are expanded before use. The same three prefixes are matched here as in the USB
                // folder.
                var backupDir = new System.IO.DirectoryInfo(System.Environment.ExpandEnvironmentVariables(controller.GetHDDBackupLocation()));
                var backupFiles = backupDir.GetFiles().OrderBy(p => p.CreationTime).ToArray();
                foreach (var item in backupFiles)
                {
                    if (!foundHddIncremental && item.Name.StartsWith(searchUsbIncremental))
                    {
                        Times_hddIncremental = item.CreationTime;
                    }
                    if (!foundHddFull && item.Name.StartsWith(searchUsbFull))
                    {
                        Times_hddFull = item.CreationTime;
                    }
                    if (!foundHddSystemFull && item.Name.StartsWith(searchUsbSystemFull))
                    {
                        Times_hddSystemFull = item.CreationTime;
                    }
                    if (foundHddFull && foundHddIncremental && foundHddSystemFull)
                        break;
                }
            }
            catch { }
        }

        /// <summary>BackgroundWorker RunWorkerCompleted: background activity has completed.</summary>
        private void updateBackupTimesDisplay_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs args)
        {
            ((RALVIDOR.Infrastructure.IShellView)Application.Current.MainWindow).ShowBusy = false;
            // RunWorkerCompleted is raised on the thread that started the worker, here the UI
            // thread, so the indicators can be cleared directly. The event arguments are not read.
            messageBox.ShowBusy(false);
        }
        #endregion

        #region binding targets

        private String usbBackupLocation;
        public String USBBackupLocation
        {
            get
            {
                return this.usbBackupLocation;
            }
            set
            {
                // SetProperty raises a change notification only when the value differs, but the
                // free space is recomputed on every assignment.
                this.SetProperty(ref this.usbBackupLocation, value);
                updateUsbSpaceAvailable();
            }
        }

        private DateTime? times_usbIncremental;
        public DateTime? Times_usbIncremental
        {
            get
            {
                return this.times_usbIncremental;
            }
            set
            {
                this.SetProperty(ref this.times_usbIncremental, value);
            }
        }

        private DateTime? times_usbFull;
        public DateTime? Times_usbFull
        {
            get
            {
                return this.times_usbFull;
            }
            set
            {
                this.SetProperty(ref this.times_usbFull, value);
            }
        }

        private DateTime? times_usbSystemFull;
        public DateTime? Times_usbSystemFull
        {
            get
            {
                return this.times_usbSystemFull;
            }
            set
            {
                this.SetProperty(ref this.times_usbSystemFull, value);
            }
        }

        private DateTime? times_hddIncremental;
        public DateTime? Times_hddIncremental
        {
            get
            {
                return this.times_hddIncremental;
            }
            set
            {
                this.SetProperty(ref this.times_hddIncremental, value);
            }
        }

        private DateTime? times_hddFull;
        public DateTime? Times_hddFull
        {
            get
            {
                return this.times_hddFull;
            }
            set
            {
                this.SetProperty(ref this.times_hddFull, value);
            }
        }

        private DateTime? times_hddSystemFull;
        public DateTime? Times_hddSystemFull
        {
            get
            {
                return this.times_hddSystemFull;
            }
            set
            {
                this.SetProperty(ref this.times_hddSystemFull, value);
            }
        }

        private double availableSpaceMb;
        public double AvailableSpaceMb
        {
            get
            {
                return this.availableSpaceMb;
            }
            set
            {
                this.SetProperty(ref this.availableSpaceMb, value);
            }
        }

        /// <summary>
        /// Read on the worker thread to build the file-name prefixes for the backup scan.
        /// </summary>
        private String currentlyActiveEventCode;

        public String CurrentlyActiveEventCode
        {
            get
            {
                return this.currentlyActiveEventCode;
            }
            set
            {
                this.SetProperty(ref this.currentlyActiveEventCode, value);
            }
        }

        private ISettingsController controller;
        private IInfrastructureHubClient hubClient;
        private IBackupService backupService;
        private IMessageBoxService messageBox;
        private ILogger logger;

        /// <summary>
        /// Holds the hub registration made in HubClientRegisterHandlers. It is null before
        /// registration and after disposal.
        /// </summary>
        private IDisposable onBackupPerformedHandler;

        /// <summary>OnBackupProgressEvent: Backup progress SignalR event.</summary>
        private void OnBackupProgressEvent(RALVIDOR.Base.Enums.BackupStateChanged? backupState)
        {
            // The payload is ignored, so any progress message triggers a full rescan of both
            // folders.
            updateBackupTimesDisplay();
        }

        #endregion

        /// <summary>
        /// Always true, so all three commands stay enabled.
        /// </summary>
        private bool CanUseButtons()
        {
            return true;
        }
    }
}
