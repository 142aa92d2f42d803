/*
 * Backs the match configuration screen. It edits the auto, teleop and timeout durations and two
 * sensor delays, and passes button actions on to the match controller or, for backup, the backup
 * service. The three durations are range-checked in two places that share the same constants:
 * CanSave gates the Save command, and the IDataErrorInfo indexer supplies per-field messages. The
 * constructor hands this instance to the controller. The button-enable properties have no logic of
 * their own and are set from outside, except reset-lights, which also drives the shield-gen button
 * and is switched off by the reset-lights action.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;

using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class MatchConfigurationViewModel : BindableBase, IDataErrorInfo, IMatchConfigurationViewModel
    {
        private IMatchController controller;
        private IBackupService backupService;

        /// <summary>
        /// Assigning controller.MatchConfigurationViewModel dereferences controllerParam, so a null
        /// controller throws at that line. Each command is created once here and its CanExecute
        /// delegate is fixed for the instance's lifetime.
        /// </summary>
        public MatchConfigurationViewModel(IMatchController controllerParam, IBackupService backupServiceParam)
        {
            this.controller = controllerParam;
            controller.MatchConfigurationViewModel = this;
            this.backupService = backupServiceParam;
            saveCommand = new DelegateCommand<object>(OnSave, CanSave);
            restoreDefaultsCommand = new DelegateCommand<object>(OnRestoreDefaults, CanRestoreDefaults);
            recalcRankings = new DelegateCommand<object>(OnRecalcRankings, CanRecalcRankings);
            recalcRankingsDistrict = new DelegateCommand<object>(OnRecalcRankingsDistrict, CanRecalcRankings);
            databaseBackup = new DelegateCommand<object>(OnDatabaseBackup, CanDatabaseBackup);
            forceFieldCleanupLights = new DelegateCommand<object>(OnForceFieldCleanupLights, CanForceFieldLights);
            awardsMode = new DelegateCommand<object>(OnAwardsMode, CanAwardsMode);
            forceFieldResetLights = new DelegateCommand<object>(OnForceFieldResetLights, CanForceFieldLights);
            clearAP = new DelegateCommand<object>(OnClearAP, CanClearAP);
        }

        public ICommand SaveCommand { get { return saveCommand; } }
        public ICommand RestoreDefaultsCommand { get { return restoreDefaultsCommand; } }
        public ICommand RecalcRankingsCommand { get { return recalcRankings; } }
        public ICommand RecalcRankingsDistrictCommand { get { return recalcRankingsDistrict; } }
        public ICommand DatabaseBackupCommand { get { return databaseBackup; } }
        public ICommand ForceCleanupLightsCommand { get { return forceFieldCleanupLights; } }
        public ICommand ForceResetLightsCommand { get { return forceFieldResetLights; } }
        public ICommand AwardsModeButtonCommand { get { return awardsMode; } }
        public ICommand ClearAPCommand { get { return clearAP; } }

        /// <summary>
        /// Each duration must lie in its inclusive range. For example, AutoTime 15, TeleopTime 135
        /// and TimeoutTime 0 gives false, because 0 is below TIME_MIN, which is 3. The sensor
        /// delays are not checked.
        /// </summary>
        private bool CanSave(object arg)
        {
            return (AutoTime >= TIME_MIN && AutoTime <= AUTO_MAX) && (TeleopTime >= TIME_MIN && TeleopTime <= TELEOP_MAX) && (TimeoutTime >= TIME_MIN && TimeoutTime <= TIMEOUT_MAX);
        }

        private bool CanRestoreDefaults(object arg)
        {
            return true;
        }

        private bool CanDatabaseBackup(object arg)
        {
            // Backup is offered only on the primary field. The controller's FieldType is read each time
            // CanExecute is queried.
            return (controller.FieldType == FieldTypes.Primary);
        }

        private bool CanAzureSync(object arg)
        {
            return true;
        }

        private bool CanForceFieldLights(object arg)
        {
            return true;
        }

        private bool CanClearAP(object arg)
        {
            return true;
        }

        private bool CanAwardsMode(object arg)
        {
            return true;
        }

        bool isEnabled = true;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetProperty(ref isEnabled, value, "IsEnabled"); }
        }

        private bool fieldCleanupLightsButtonIsEnabled = true;
        public bool FieldCleanupLightsButtonIsEnabled
        {
            get { return fieldCleanupLightsButtonIsEnabled; }
            set { SetProperty(ref fieldCleanupLightsButtonIsEnabled, value, "FieldCleanupLightsButtonIsEnabled"); }
        }

        private bool shieldGenRobotCleanupLightsButtonIsEnabled = true;
        public bool ShieldGenRobotCleanupLightsButtonIsEnabled
        {
            get { return shieldGenRobotCleanupLightsButtonIsEnabled; }
            set { SetProperty(ref shieldGenRobotCleanupLightsButtonIsEnabled, value, "ShieldGenRobotCleanupLightsButtonIsEnabled"); }
        }

        private bool fieldResetLightsButtonIsEnabled = true;
        public bool FieldResetLightsButtonIsEnabled
        {
            get { return fieldResetLightsButtonIsEnabled; }
            // Every set of FieldResetLightsButtonIsEnabled also writes the same value to
            // ShieldGenRobotCleanupLightsButtonIsEnabled. This happens even when SetProperty sees
            // no change.
            set { SetProperty(ref fieldResetLightsButtonIsEnabled, value, "FieldResetLightsButtonIsEnabled"); ShieldGenRobotCleanupLightsButtonIsEnabled = value; }
        }

        private bool awardsModeButtonIsEnabled = true;
        public bool AwardsModeButtonIsEnabled
        {
            get { return awardsModeButtonIsEnabled; }
            set { SetProperty(ref awardsModeButtonIsEnabled, value, "AwardsModeButtonIsEnabled"); }
        }

        /// <summary>
        /// This one defaults to false, while the other button-enable flags start true.
        /// </summary>
        private bool clearAPButtonIsEnabled;

        public bool ClearAPButtonIsEnabled
        {
            get { return clearAPButtonIsEnabled; }
            set { SetProperty(ref clearAPButtonIsEnabled, value, "ClearAPButtonIsEnabled"); }
        }

        private ushort autoTime;
        public ushort AutoTime
        {
            get { return autoTime; }
            // Re-queries the Save command after every assignment so the Save button follows the
            // range check as the value moves in or out of range.
            set { SetProperty(ref autoTime, value, "AutoTime"); saveCommand.RaiseCanExecuteChanged(); }
        }

        private ushort teleopTime;
        public ushort TeleopTime
        {
            get { return teleopTime; }
            set { SetProperty(ref teleopTime, value, "TeleopTime"); saveCommand.RaiseCanExecuteChanged(); }
        }

        private ushort timeoutTime;
        public ushort TimeoutTime
        {
            get { return timeoutTime; }
            set { SetProperty(ref timeoutTime, value, "TimeoutTime"); saveCommand.RaiseCanExecuteChanged(); }
        }

        private ushort sensorDelayAuto;
        public ushort SensorDelayAuto
        {
            get { return sensorDelayAuto; }
            // The sensor delays also re-query Save, though CanSave does not read them.
            set { SetProperty(ref sensorDelayAuto, value, "SensorDelayAuto"); saveCommand.RaiseCanExecuteChanged(); }
        }

        private ushort sensorDelayMatch;
        public ushort SensorDelayMatch
        {
            get { return sensorDelayMatch; }
            set { SetProperty(ref sensorDelayMatch, value, "SensorDelayMatch"); saveCommand.RaiseCanExecuteChanged(); }
        }

        private DelegateCommand<object> saveCommand;

        /// <summary>
        /// Passes all five values, including the unvalidated sensor delays.
        /// </summary>
        private void OnSave(object arg)
        {
            controller.MatchConfigurationSave(AutoTime, TeleopTime, TimeoutTime, SensorDelayAuto, SensorDelayMatch);
        }

        private void OnAwardsMode(object arg)
        {
            controller.AwardsMode();
        }

        private DelegateCommand<object> restoreDefaultsCommand;

        /// <summary>
        /// The controller supplies the three default durations through out parameters. Assigning
        /// them through the properties, not the fields, raises change notifications and re-queries
        /// Save. The sensor delays keep their current values.
        /// </summary>
        private void OnRestoreDefaults(object arg)
        {
            ushort a, t, to;

            controller.MatchConfigurationRestoreDefaults(out a, out t, out to);
            AutoTime = a; TeleopTime = t; TimeoutTime = to;
        }

        private DelegateCommand<object> recalcRankings;
        private DelegateCommand<object> recalcRankingsDistrict;
        private DelegateCommand<object> databaseBackup;
        private DelegateCommand<object> awardsMode;
        private DelegateCommand<object> forceFieldCleanupLights;
        private DelegateCommand<object> forceFieldResetLights;
        private DelegateCommand<object> clearAP;

        private void OnRecalcRankings(object arg)
        {
            controller.RecalculateAllRankings();
        }

        private void OnRecalcRankingsDistrict(object arg)
        {
            controller.RecalculateAllRankingsDistrict();
        }

        private bool CanRecalcRankings(object arg)
        {
            return true;
        }

        /// <summary>
        /// Backup goes to the backup service, not the controller.
        /// </summary>
        private void OnDatabaseBackup(object arg)
        {
            backupService.FullBackupEventLocal();
        }

        private void OnForceFieldCleanupLights(object arg)
        {
            controller.ForceFieldCleanupLights();
        }

        /// <summary>
        /// The cleanup-lights flag is switched off before the controller is called. The flag only
        /// affects the view binding: the command's CanForceFieldLights stays true, and nothing in
        /// this class turns the flag back on.
        /// </summary>
        private void OnForceFieldResetLights(object arg)
        {
            FieldCleanupLightsButtonIsEnabled = false;
            controller.ForceFieldResetLights();           
        }

        private void OnClearAP(object arg)
        {
            controller.ClearAP();
        }


        /// <summary>
        /// These are inclusive bounds shared by CanSave and the indexer, so changing one here
        /// updates both checks.
        /// </summary>
        static readonly ushort TIME_MIN = 3;
        static readonly ushort AUTO_MAX = 90;
        static readonly ushort TELEOP_MAX = 480;
        static readonly ushort TIMEOUT_MAX = 600;

        /// <summary>
        /// Returning null means there is no object-level error. Only per-property messages come
        /// from the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// WPF calls this with a bound property's name and shows any non-null result as a
        /// validation error. For example, TeleopTime 500 returns the teleop message with bounds 3
        /// and 480. Names other than the three durations always return null.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                switch (propertyName)
                {
                    case nameof(AutoTime):
                        if (AutoTime < TIME_MIN || AutoTime > AUTO_MAX) return "Auto time must be greater than or equal to " + TIME_MIN + " and less than or equal to " + AUTO_MAX;
                        break;
                    case nameof(TeleopTime):
                        if (TeleopTime < TIME_MIN || TeleopTime > TELEOP_MAX) return "Teleop time must be greater than or equal to " + TIME_MIN + " and less than or equal to " + TELEOP_MAX;
                        break;
                    case nameof(TimeoutTime):
                        if (TimeoutTime < TIME_MIN || TimeoutTime > TIMEOUT_MAX) return "Timeout time must be greater than or equal to " + TIME_MIN + " and less than or equal to " + TIMEOUT_MAX;
                        break;
                }
                return null;
            }
        }
    }
}
