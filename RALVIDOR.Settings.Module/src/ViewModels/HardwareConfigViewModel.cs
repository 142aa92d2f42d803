/*
 * Backs the hardware settings tab. It holds bindable values for the aux SCC and aux goal setup,
 * the field network hardware types, the team sign hardware, the cargo thresholds, motor pulsing
 * and manual scoring, and it exposes the Prism commands the view binds to. Every property setter
 * stores its value through SetProperty. The constructor wires PropertyChanged to the settings
 * controller, so the controller hears of each changed value. Command handlers read the current
 * bound values and hand them to the controller, several only after an authorization check.
 * TabActivated pulls the aux SCC and aux goal configuration from the controller; nothing else in
 * this class loads them.
 */
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Settings.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Windows.Input;

namespace RALVIDOR.Settings.Module.ViewModels
{
    public class HardwareConfigViewModel : BindableBase
    {
        #region Private Localized Variables
        /// <summary>
        /// Backing field for AuxSCCConfig. TabActivated fills it from the controller, and
        /// onAuxSCCChange sends it back.
        /// </summary>
        private AuxSCCConfigType auxSCCConfig;
        private FieldAPTypes apType;
        private RouterTypes routerType;
        private SCCSwitchTypes sccSwitchType;
        private ScoreSwitchStatus scoreSwitchStatus;
        /// <summary>
        /// The port row chosen in the view. onResetInterfaceCommand reads its PortIdentifier and
        /// does nothing while it is null.
        /// </summary>
        private ScoreSwitchStatus_Interface scoreSwitchSelected;
        private TeamSignHWTypes tsType;
        private TeamSignTimeFormat tsTimeFormat;
        /// <summary>
        /// Progress text for the service restart. Within this class only onRestartServicesButton
        /// assigns it.
        /// </summary>
        private string restartServiceProgressString;
        private AuxIOConfigType auxGoalConfig;
        
        /// <summary>
        /// Three cargo thresholds that onSaveThresholdsButton sends together. Each setter also
        /// refreshes the save command's enabled state.
        /// </summary>
        private int thresholdAutoCargo;
        private int thresholdCargoBonusLong;
        private int thresholdCargoBonusShort;
        /// <summary>
        /// Motor pulse flags and durations that onSaveMotorConfigButton sends in a single
        /// controller call.
        /// </summary>
        private bool motorLowerPulse;
        private bool motorUpperPulse;
        private int pulseOnDuration;
        private int pulseOffDuration;
        private int fieldTestMotorDuration;
        private bool useManualScoring;


        private ISettingsController controller;
        private IMessageBoxService messageBox;
        private ILogger logger;
        /// <summary>
        /// Kept as a concrete DelegateCommand so the ScoreSwitchSelected setter can call
        /// RaiseCanExecuteChanged on it. The view reaches it through the ResetInterfaceCommand
        /// property.
        /// </summary>
        private DelegateCommand OnResetInterfaceCommand;
        /// <summary>
        /// Backing field for CanSetTeamSignTimeFormat. The TeamSignHWType setter recomputes it.
        /// </summary>
        private bool cstsTimeFormat;
        #endregion

        public HardwareConfigViewModel(ISettingsController controllerParam, IMessageBoxService messageBoxParam, ILogger<HardwareConfigViewModel> loggerParam)
        {
            controller = controllerParam;
            messageBox = messageBoxParam;
            logger = loggerParam;
            // Subscribed before any property is assigned. From here on, each SetProperty call that
            // changes a value also runs the controller's handler, including the loads in
            // TabActivated.
            PropertyChanged += controller.hardwareConfigViewModel_PropertyChanged;
            // Each command pairs a handler with an optional CanExecute predicate. The view asks
            // the predicate to decide whether the bound control is enabled.
            OnExportServerDetailsButton = new DelegateCommand(onExportServerDetailsButton, CanExportServerDetails);
            OnRestartServicesButton = new DelegateCommand(onRestartServicesButton, CanRestartServices);
            OnScoreSwitchStatusButton = new DelegateCommand(onGetScoreSwitchStatusButton, CanGetScoreSwitch);
            OnResetInterfaceCommand = new DelegateCommand(onResetInterfaceCommand, CanResetInterface);
            OnAuxSCCChanged = new DelegateCommand(onAuxSCCChange, CanChangeAuxSCC);
            // No predicate is given, so this command always reports that it can execute.
            OnUseManualScoringChanged = new DelegateCommand(onUseManualScoringChange);
            OnSaveThresholdsButton = new DelegateCommand(onSaveThresholdsButton, CanSaveThresholds);
            OnAuxGoalChanged = new DelegateCommand(onAuxGoalChange, CanChangeAuxGoal);
            OnSaveMotorConfigButton = new DelegateCommand(onSaveMotorConfigButton);
        }

        #region Commands
        // The view will bind to these.
        public ICommand OnExportServerDetailsButton { get; private set; }
        public ICommand OnRestartServicesButton { get; private set; }
        public DelegateCommand OnScoreSwitchStatusButton { get; private set; }
        public ICommand OnAuxSCCChanged { get; private set; }
        public ICommand OnAuxGoalChanged { get; private set; }
        public ICommand OnUseManualScoringChanged { get; private set; }
        public DelegateCommand OnSaveThresholdsButton { get; private set; }
        public DelegateCommand OnSaveMotorConfigButton { get; private set; }

        #endregion

        /// <summary>
        /// Loads the current aux configurations from the controller. Assigning through the
        /// properties notifies the view and the controller's PropertyChanged handler, but only when
        /// a value actually differs.
        /// </summary>
        public void TabActivated()
        {
            AuxSCCConfig = controller.GetAuxSCCConfig();
            AuxGoalConfig = controller.GetAuxGoalConfig();
        }

        #region Private Callback Methods
        private void onExportServerDetailsButton()
        {
            // Export uses Authorized(false), while the save and reset handlers pass true.
            if (controller.Authorized(false))
            {
                controller.GatherAndExportServerDetails();
            }
        }

        private void onRestartServicesButton()
        {
            // The confirmation dialog comes before the FTA authorization. Cancelling it skips
            // authorization and leaves the progress text untouched.
            if (messageBox.ShowAreYouSure($"This process should be used with caution. Do not use the software or web server during the reset process. Proceed?"))
            {
                if (controller.AuthorizedFTA())
                {
                    // Set before the restart call, so the view already shows the text while
                    // RestartRalvidorServices runs.
                    RestartServiceProgressString = "Process Started";
                    controller.RestartRalvidorServices();
                }
            }
        }        

        private void onGetScoreSwitchStatusButton()
        {
            // Only asks the controller to fetch the status; this view model stores no result here.
            controller.GetScoreSwitchStatus();
        }

        public ICommand ResetInterfaceCommand
        {
            get { return OnResetInterfaceCommand ; }
        }

        private void onResetInterfaceCommand()
        {
            // Returns before the authorization prompt, so no row selected means no prompt and no
            // request.
            if(ScoreSwitchSelected == null)
            {
                return;
            }
            if (controller.Authorized(true))
            {
                controller.ResetScoreSwitchInterface(ScoreSwitchSelected.PortIdentifier);
                // Reports success as soon as the request is issued. It does not wait for any
                // outcome of the reset.
                messageBox.ShowSuccess("Requested", "Reset Request Issued");
            }
        }

        private void onAuxSCCChange()
        {
            // Sends whatever AuxSCCConfig holds when the command fires, so the binding must have
            // updated the property first.
            controller.SetAuxSCCConfig(AuxSCCConfig);
        }

        private void onAuxGoalChange()
        {
            controller.SetAuxGoalConfig(AuxGoalConfig);
        }

        private void onUseManualScoringChange()
        {
            // Pushes the bound flag as it stands, with no authorization check, unlike the
            // threshold and motor saves.
            controller.SetUseManualScoring(UseManualScoring);
        }

        private void onSaveThresholdsButton()
        {
            if (controller.Authorized(true))
            {
                // Arguments go in the order long bonus, auto, short bonus. This differs from the
                // property order, so the order must stay matched to the controller's parameters.
                controller.SetUpdateThresholds(ThresholdCargoBonusLong, ThresholdAutoCargo, ThresholdCargoBonusShort);
            }
        }

        private void onSaveMotorConfigButton()
        {
            if (controller.Authorized(true))
            {
                // All five motor values are sent together, so a save writes every one of them, not
                // just the ones that were edited.
                controller.SetUpdateMotorConfig(MotorLowerPulse, MotorUpperPulse, PulseOnDuration, PulseOffDuration, FieldTestMotorDuration);
            }
        }
        #endregion

        #region Databound Values
        public string RestartServiceProgressString
        {
            get
            {
                return restartServiceProgressString;
            }
            set
            {
                _ = SetProperty(ref restartServiceProgressString, value);
            }
        }

        //---------------
        public AuxSCCConfigType AuxSCCConfig
        {
            get
            {
                return auxSCCConfig;
            }
            set
            {
                _ = SetProperty(ref auxSCCConfig, value);
            }
        }
        //-------------Field AP Type------
        public FieldAPTypes FieldAPType
        {
            get
            {
                return apType;
            }
            set
            {
                _ = SetProperty(ref apType, value);
            }
        }
        //-------------Router Type------
        public RouterTypes RouterType
        {
            get
            {
                return routerType;
            }
            set
            {
                _ = SetProperty(ref routerType, value);
            }
        }

        //-------------Switch Type------
        public SCCSwitchTypes SCCSwitchType
        {
            get
            {
                return sccSwitchType;
            }
            set
            {
                _ = SetProperty(ref sccSwitchType, value);
            }
        }

        //-------------Teams Switches------
        public ScoreSwitchStatus ScoreSwitchStatus
        {
            get
            {
                return scoreSwitchStatus;
            }
            set
            {
                _ = SetProperty(ref scoreSwitchStatus, value);
            }
        }

        /// <summary>
        /// The selected row decides whether the reset command applies.
        /// </summary>
        public ScoreSwitchStatus_Interface ScoreSwitchSelected
        {
            get
            {
                return scoreSwitchSelected;
            }
            set
            {
                _ = SetProperty(ref scoreSwitchSelected, value);
                // Tell the delegate command that its state just
                // changed so it requests an update
                OnResetInterfaceCommand.RaiseCanExecuteChanged();
            }
        }

        //-------------TeamSigns------
        public TeamSignHWTypes TeamSignHWType
        {
            get
            {
                return tsType;
            }
            set
            {
                _ = SetProperty(ref tsType, value);
                // True only for Hotronic. For example, choosing Hotronic enables the format
                // picker, while choosing None or any other type disables it.
                CanSetTeamSignTimeFormat = (value == TeamSignHWTypes.Hotronic);
                // Runs after tsType is stored, so it tests the new type. None forces format None. Any
                // other type reassigns the current format, which changes nothing and raises no
                // notification.
                TeamSignTimeFormat = tsType == TeamSignHWTypes.None ? TeamSignTimeFormat.None : TeamSignTimeFormat;
            }
        }

        public TeamSignTimeFormat TeamSignTimeFormat
        {
            get
            {
                return tsTimeFormat;
            }
            set
            {
                _ = SetProperty(ref tsTimeFormat, value);
            }
        }

        public Dictionary<TeamSignHWTypes, string> PossibleTeamSignHWTypes => null;
        public Dictionary<TeamSignTimeFormat, string> PossibleTeamSignTimeFormats => null;
        /// <summary>
        /// Recomputed on every TeamSignHWType assignment. SetProperty raises a notification only
        /// when the result flips.
        /// </summary>
        public bool CanSetTeamSignTimeFormat
        {
            get { return cstsTimeFormat; }
            set { _ = SetProperty(ref cstsTimeFormat, value); }
        }

        public Dictionary<FieldAPTypes, string> PossibleFieldAPTypes => null;
        public Dictionary<RouterTypes, string> PossibleRouterTypes => null;
        public Dictionary<SCCSwitchTypes, string> PossibleSCCSwitchTypes => null;

        //-------------Aux Goal------

        public AuxIOConfigType AuxGoalConfig
        {
            get
            {
                return auxGoalConfig;
            }
            set
            {
                _ = SetProperty(ref auxGoalConfig, value);
            }
        }

        private bool CanChangeAuxGoal()
        {
            return false;
        }
        /// <summary>
        /// After storing the value, each threshold setter asks the save command to re-query
        /// CanSaveThresholds, so the button state follows edits.
        /// </summary>
        public int ThresholdAutoCargo
        {
            get
            {
                return thresholdAutoCargo;
            }
            set
            {
                _ = SetProperty(ref thresholdAutoCargo, value);
                // Called even when SetProperty reports no change, so the command re-queries on
                // every assignment.
                OnSaveThresholdsButton.RaiseCanExecuteChanged();
            }
        }
        public int ThresholdCargoBonusLong
        {
            get
            {
                return thresholdCargoBonusLong;
            }
            set
            {
                _ = SetProperty(ref thresholdCargoBonusLong, value);
                OnSaveThresholdsButton.RaiseCanExecuteChanged();
            }
        }
        public int ThresholdCargoBonusShort
        {
            get
            {
                return thresholdCargoBonusShort;
            }
            set
            {
                _ = SetProperty(ref thresholdCargoBonusShort, value);
                OnSaveThresholdsButton.RaiseCanExecuteChanged();
            }
        }
        private bool CanSaveThresholds()
        {
            return false;
        }

        //-------------Motor Config------
        public bool MotorLowerPulse
        {
            get
            {
                return motorLowerPulse;
            }
            set
            {
                _ = SetProperty(ref motorLowerPulse, value);
            }
        }
        public bool MotorUpperPulse
        {
            get
            {
                return motorUpperPulse;
            }
            set
            {
                _ = SetProperty(ref motorUpperPulse, value);
            }
        }

        /// <summary>
        /// Passed to SetUpdateMotorConfig as the fourth argument, after the two pulse flags.
        /// </summary>
        public int PulseOnDuration
        {
            get
            {
                return pulseOnDuration;
            }
            set
            {
                _ = SetProperty(ref pulseOnDuration, value);
            }
        }
        public int PulseOffDuration
        {
            get
            {
                return pulseOffDuration;
            }
            set
            {
                _ = SetProperty(ref pulseOffDuration, value);
            }
        }

        /// <summary>
        /// Sent as the last argument of SetUpdateMotorConfig.
        /// </summary>
        public int FieldTestMotorDuration
        {
            get
            {
                return fieldTestMotorDuration;
            }
            set
            {
                _ = SetProperty(ref fieldTestMotorDuration, value);
            }
        }

        /// <summary>
        /// The checkbox binding updates this value; OnUseManualScoringChanged then forwards it to
        /// the controller.
        /// </summary>
        public bool UseManualScoring
        {
            get
            {
                return useManualScoring;
            }
            set
            {
                _ = SetProperty(ref useManualScoring, value);
            }
        }

        private bool CanExportServerDetails()
        {
            return false;
        }
        /// <summary>
        /// The restart command is enabled unconditionally; the protection against misuse comes from
        /// the dialog and the FTA check inside the handler.
        /// </summary>
        private bool CanRestartServices()
        {
            return true;
        }
        private bool CanChangeAuxSCC()
        {
            return false;
        }
        private bool CanGetScoreSwitch()
        {
            return false;
        }

        /// <summary>
        /// Read-only, with no setter or backing field. It is never recomputed, so raising a change
        /// notification for it would have no effect.
        /// </summary>
        public bool CanSetSCCSwitchType
        {
            get
            {
                return false;
            }
        }
        private bool CanResetInterface()
        {
            return false;
        }
        #endregion
    }
}
