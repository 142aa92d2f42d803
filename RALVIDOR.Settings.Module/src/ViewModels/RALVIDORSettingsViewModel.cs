/*
 * Backs the settings screen: it keeps a clock property refreshed from a one-second timer, turns
 * tab selections into controller calls, and exposes the commands and flags the view binds to. The
 * constructor starts the timer and builds all four commands before any binding happens. The timer
 * raises Elapsed on a thread-pool thread, so CurrentTime changes arrive from there. Dispose stops
 * and releases the timer so no more ticks occur. The lock state lives only in SettingsUnlocked:
 * the password command hands authorization to the controller, while the logout command clears the
 * flag locally.
 */
using System;
using System.Timers;
using System.Windows.Input;
using Autofac;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Settings.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace RALVIDOR.Settings.Module.ViewModels
{
    public class RALVIDORSettingsViewModel : BindableBase, IDisposable
    {
        private readonly ISettingsController controller;
        private readonly IMessageBoxService messageBox;
        private readonly IRegionManager regionManager;

        //Data Bound Properties
        private int selectedTab;
        /// <summary>
        /// Starts false, so the settings stay locked until something sets SettingsUnlocked to true.
        /// </summary>
        private bool settingsUnlocked = false;

        private DateTime currentTime;
        /// <summary>
        /// Set to null by Dispose, so a second Dispose call skips it.
        /// </summary>
        private System.Timers.Timer updateClockTimer;

        private readonly ILogger logger;
        private readonly ILifetimeScope parentScope;

        public ICommand OnPromptForPasswordButton { get; private set; }
        public ICommand OnLogoutButton { get; private set; }
        public ICommand AwardsMode { get; private set; }
        public ICommand NightMode { get; private set; }


        public RALVIDORSettingsViewModel(ISettingsController controllerParam,
                                    IMessageBoxService messageBoxParam,
                                    IRegionManager regionManagerParam,
                                    ILifetimeScope parentScopeParam,
                                    ILogger<RALVIDORSettingsViewModel> loggerParam)

        {
            this.logger = loggerParam;
            this.parentScope = parentScopeParam;
            this.controller = controllerParam;
            this.messageBox = messageBoxParam;
            this.regionManager = regionManagerParam;


            // A 1000 ms interval, started at once by setting Enabled. The first tick comes about a
            // second after construction, and until then CurrentTime holds default(DateTime).
            this.updateClockTimer = new System.Timers.Timer(1000);
            this.updateClockTimer.Elapsed += updateClockTime;
            this.updateClockTimer.Enabled = true;


            // Each DelegateCommand pairs an execute method with a can-execute check. Both password
            // commands share CanPassword, and both field-light commands share
            // CanChangeFieldLights.
            this.OnPromptForPasswordButton = new DelegateCommand(onPromptForPasswordButton, CanPassword);
            this.OnLogoutButton = new DelegateCommand(onLogoutButton, CanPassword);
            this.AwardsMode = new DelegateCommand(onAwardsMode, CanChangeFieldLights);
            this.NightMode = new DelegateCommand(onNightMode, CanChangeFieldLights);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~RALVIDORSettingsViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// disposing is true only when called from Dispose(). When the finalizer passes false, the
        /// timer is left alone because it may already have been finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources
                if (updateClockTimer != null)
                {
                    updateClockTimer.Dispose();
                    updateClockTimer = null;
                }
            }
        }

        public int SelectedTab
        {
            get { return this.selectedTab; }

            // basic property with no constraint, note the call SetProperty
            set
            {
                // SetProperty raises PropertyChanged only when the value changes, but the switch
                // below runs on every set. Picking the same tab again still calls the controller.
                // For example, 2 calls onTabActivate_Sync, while 8 or -1 reaches default and calls
                // nothing.
                SetProperty(ref this.selectedTab, value);
                switch (value) {
                    case 0:
                        controller.onTabActivate_NetworkStatus();
                        break;
                    case 1:
                        controller.onTabActivate_NetworkConfig();
                        break;
                    case 2:
                        controller.onTabActivate_Sync();
                        break;
                    case 3:
                        controller.onTabActivate_Backup();
                        break;
                    case 4:
                        controller.onTabActivate_Hardware();
                        break;
                    case 5:
                        controller.onTabActivate_Data();
                        break;
                    case 6:
                        controller.onTabActivate_Displays();
                        break;
                    case 7:
                        controller.onTabActivate_Multifield();
                        break;
                    default: //nothing special for now
                        break;

                }
            }
        }

        /// <summary>
        /// Read fresh from the local time zone on every get, and no PropertyChanged is ever raised
        /// for it.
        /// </summary>
        public string ServerTimezone {
            get {
                return TimeZoneInfo.Local.ToString();
            }
        }

        void onAwardsMode()
        {
        }

        void onNightMode()
        {
        }

        /// <summary>
        /// Runs on the timer's thread, so the PropertyChanged raised through CurrentTime comes from
        /// that thread.
        /// </summary>
        private void updateClockTime(Object source, ElapsedEventArgs e)
        {
            // The sender is the timer that is raising the event
            CurrentTime = DateTime.Now;
        }

        private void onPromptForPasswordButton() {
            // Hands authorization to the controller with false. This method does not change
            // SettingsUnlocked itself.
            controller.Authorized(false);
        }

        private void onLogoutButton() {
            // Logout only relocks locally, through the property setter, so bound views get
            // PropertyChanged.
            this.SettingsUnlocked = false;
        }

        public bool SettingsUnlocked
        {
            get { return this.settingsUnlocked; }

            // basic property with no constraint, note the call SetProperty
            set
            {
                SetProperty(ref this.settingsUnlocked, value);
            }
        }

        /// <summary>
        /// Returns true, so the password and logout commands can execute whenever they are invoked.
        /// </summary>
        private bool CanPassword()
        {
            return true;
        }

        public bool IsOffSeasonBuild
        {
            get
            {
                return true;
            }
        }
        
        private bool CanChangeFieldLights()
        {
            return false;
        }

        public DateTime CurrentTime
        {
            get { return this.currentTime; }

            // basic property with no constraint, note the call SetProperty
            set
            {
                SetProperty(ref this.currentTime, value);
            }
        }
    }
}
