/*
 * Backs a field-test view with live state pushed over a SignalR hub connection: hub motor on/off,
 * eight chute color-sensor readings, per-chute hardware-error flags with status text, and the
 * online state of PLC-connected hardware. The constructor registers five hub handlers, and each
 * one queues its payload onto the WPF dispatcher. There a handler reads the payload's change-flag
 * field and copies the flagged values into bindable properties. PLC IO reports decide whether the
 * red-side (Near and Red) and blue-side (Far and Blue) hardware is online, and that state gates
 * which chutes HardwareErrorsChanged recomputes. Per-chute error bits are cached in private
 * booleans between reports, so partial reports combine with earlier ones, and Dispose removes the
 * hub handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Autofac;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Common.Base.Enums;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Ioc;
using Prism.Events;
using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.Module.FieldTest.ViewModels
{
    /// <summary>
    /// View model whose bindable properties are written from hub reports on the UI thread. It
    /// implements IDisposable so its owner can release the hub subscriptions made in the
    /// constructor.
    /// </summary>
    public class FieldTestGameSpecificViewModel : BindableBase, IDisposable
    {
        #region Fields
        /// <summary>
        /// Backing state for the two hub motor indicators. Scoring-element reports from either
        /// alliance and field-test reports both write these, so whichever report is handled last
        /// decides the shown value.
        /// </summary>
        private bool hubLowerOn;
        private bool hubUpperOn;
        private bool hubLowerToggle;
        private bool hubUpperToggle;
        /// <summary>
        /// Backing fields for driver-station status text and ping indicators; they change only
        /// through their bindable properties below.
        /// </summary>
        private string driverStationBluePckAStatus;
        private bool driverStationBluePckAPing;
        private string driverStationBluePckBStatus;
        private bool driverStationBluePckBPing;
        private string _driverStationRedPckAStatus;
        private bool _driverStationRedPckAPing;
        private string driverStationRedPckBStatus;
        private bool driverStationRedPckBPing;
        private bool sparePckPing;
        /// <summary>
        /// Last color reported for each of the eight chute sensors. FieldTestElementChanged writes
        /// each one only when its matching change flag is set.
        /// </summary>
        private ColorSensorColorType colorSensor_HighFar;
        private ColorSensorColorType colorSensor_HighBlue;
        private ColorSensorColorType colorSensor_LowFar;
        private ColorSensorColorType colorSensor_LowBlue;
        private ColorSensorColorType colorSensor_HighNear;
        private ColorSensorColorType colorSensor_HighRed;
        private ColorSensorColorType colorSensor_LowNear;
        private ColorSensorColorType colorSensor_LowRed;
        /// <summary>
        /// One error indicator per chute. Two paths set these: OnPLCIOStatusChanged_GameSpecific
        /// forces true when a side goes offline, and HardwareErrorsChanged recomputes them from the
        /// cached error bits while the side is online.
        /// </summary>
        private bool _chuteLowerNearErrors;
        private bool _chuteLowerFarErrors;
        private bool _chuteLowerBlueErrors;
        private bool _chuteLowerRedErrors;
        private bool _chuteUpperNearErrors;
        private bool _chuteUpperFarErrors;
        private bool _chuteUpperBlueErrors;
        private bool _chuteUpperRedErrors;
        /// <summary>
        /// Per-chute status text shown beside the error indicators. It is written by the same two
        /// paths as the chute error flags.
        /// </summary>
        private string cargoLowerNearStatusMessage;
        private string cargoLowerFarStatusMessage;
        private string cargoLowerBlueStatusMessage;
        private string cargoLowerRedStatusMessage;
        private string cargoUpperNearStatusMessage;
        private string cargoUpperFarStatusMessage;
        private string cargoUpperBlueStatusMessage;
        private string cargoUpperRedStatusMessage;
        /// <summary>
        /// Pieces that HardwareErrorsChanged joins into a chute's status text, one per error kind;
        /// chuteNoErrors is used when a chute has no error bit set.
        /// </summary>
        private string colorSensorErrorMessage;
        private string colorSensorFaultErrorMessage;
        private string sensorAErrorMessage;
        private string sensorBErrorMessage;
        private string chuteNoErrors;
        /// <summary>
        /// Online state taken from PLC IO reports. HubRedIO and HubBlueIO also decide which half of
        /// HardwareErrorsChanged runs.
        /// </summary>
        private bool hubIO;
        private bool hubRedIO;
        private bool hubBlueIO;
        private bool hubACC;
        /// <summary>
        /// Selected lighting mode per alliance driver station, using the same enum as the
        /// GoalLightItems choices.
        /// </summary>
        private DriverStationLightingType driverStationLightBlue;
        private DriverStationLightingType driverStationLightRed;
        /// <summary>
        /// Client whose Hub connection supplies every report handled here; it is also asked for
        /// fresh hardware errors when a side's online state changes.
        /// </summary>
        IGameSpecificHubClient gameSpecificClient;
        private IMessageBoxService messageBox;
        private ILogger logger;
        /// <summary>
        /// Registration handles returned by Hub.On; disposing one removes that handler from the
        /// connection. They are held until Dispose(true).
        /// </summary>
        private IDisposable blueScoringElementChangedHandler;
        private IDisposable redScoringElementChangedHandler;
        private IDisposable plcIOStatusChangedHandler;
        private IDisposable hardwareErrorsChangedHandler;
        private IDisposable fieldTestElementsChangedHandler;

        /// <summary>
        /// Each group of four holds the last reported value of one error bit for one chute. A
        /// report overwrites only the bits whose change flag it carries, so the chute's combined
        /// error still counts bits reported earlier.
        /// </summary>
        bool LowNear_ColorSensor;       // These are here so that we don't unneccessarily set the VM properties.
        bool LowNear_CsFault;
        bool LowNear_SensorABlocked;
        bool LowNear_SensorBBlocked;
        bool LowFar_ColorSensor;
        bool LowFar_CsFault;
        bool LowFar_SensorABlocked;
        bool LowFar_SensorBBlocked;
        bool LowBlue_ColorSensor;
        bool LowBlue_CsFault;
        bool LowBlue_SensorABlocked;
        bool LowBlue_SensorBBlocked;
        bool LowRed_ColorSensor;
        bool LowRed_CsFault;
        bool LowRed_SensorABlocked;
        bool LowRed_SensorBBlocked;
        bool HighNear_ColorSensor;
        bool HighNear_CsFault;
        bool HighNear_SensorABlocked;
        bool HighNear_SensorBBlocked;
        bool HighFar_ColorSensor;
        bool HighFar_CsFault;
        bool HighFar_SensorABlocked;
        bool HighFar_SensorBBlocked;
        bool HighBlue_ColorSensor;
        bool HighBlue_CsFault;
        bool HighBlue_SensorABlocked;
        bool HighBlue_SensorBBlocked;
        bool HighRed_ColorSensor;
        bool HighRed_CsFault;
        bool HighRed_SensorABlocked;
        bool HighRed_SensorBBlocked;
        #endregion
        #region Commands
        /// <summary>
        /// Commands the view binds to for the lower and upper hub motors; they are created once in
        /// the constructor and the setter is private.
        /// </summary>
        public ICommand OnLowerHubMotors { get; private set; }
        public ICommand OnUpperHubMotors { get; private set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Stores the client and logger before subscribing, because every handler body uses the
        /// logger and some use the client. Registration happens here, so reports can arrive as soon
        /// as the constructor returns.
        /// </summary>
        public FieldTestGameSpecificViewModel(IGameSpecificHubClient gameSpecificClientParam, ILogger<FieldTestGameSpecificViewModel> loggerParam)
        {
            gameSpecificClient = gameSpecificClientParam;
            logger = loggerParam;
            // DelegateCommand without a canExecute delegate, so the commands are always enabled.
            OnLowerHubMotors = new DelegateCommand(onHubMotorLower);
            OnUpperHubMotors = new DelegateCommand(onHubMotorUpper);

            // The hub's reports are handled on the WPF dispatcher, as the properties they set are
            // bound to the view. Dispose unsubscribes them.
            blueScoringElementChangedHandler = gameSpecificClient.Hub.On<ScoringElementChangedData>("BlueScoringElementsChanged", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => BlueScoringElementChanged(data)));
            // Same dispatcher pattern as the blue handler. Red reports go to their own wrapper but
            // end in the shared ProcessScoringElementChanged.
            redScoringElementChangedHandler = gameSpecificClient.Hub.On<ScoringElementChangedData>("RedScoringElementsChanged", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => RedScoringElementChanged(data)));
            // Uses a named method rather than a lambda; DispatchPLCIOStatusChanged queues the work
            // onto the dispatcher in the same way as the other handlers.
            plcIOStatusChangedHandler = gameSpecificClient.Hub.On<PLCIOStatusChangedData_GameSpecific>("PLC_IO_STATUS_GAMESPECIFIC_Changed", DispatchPLCIOStatusChanged);
            // Hardware error reports are handled on the dispatcher like the others, which keeps
            // the cached error bits and HubRedIO/HubBlueIO on one thread.
            hardwareErrorsChangedHandler = gameSpecificClient.Hub.On<HardwareErrorsChangedData>("HardwareErrors_Changed", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => HardwareErrorsChanged(data)));
            // Field-test reports carry motor state and color-sensor readings;
            // FieldTestElementChanged copies the flagged ones into properties.
            fieldTestElementsChangedHandler = gameSpecificClient.Hub.On<FieldTestElementChangedData>("FieldTestElements_Changed", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => FieldTestElementChanged(data)));
        }
        #endregion
        #region Handlers
        private void GameSpecificPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        
        #endregion
        #region Goal Lights
        /// <summary>
        /// Choices offered for the driver-station lighting selectors, in display order; the list is
        /// built once per view model and exposed read-only.
        /// </summary>
        public List<DriverStationLightingType> GoalLightItems { get; } = new List<DriverStationLightingType>()
        {
            DriverStationLightingType.Disabled,
            DriverStationLightingType.ScoreBalls,
            DriverStationLightingType.HangerApproach,
            DriverStationLightingType.Climb,
            DriverStationLightingType.EnergizedRP,
            DriverStationLightingType.DCMotorsDisabled,
            DriverStationLightingType.DCMotorsEnabled

        };
        #endregion
        /// <summary>
        /// Entry point for blue-alliance scoring reports, already on the dispatcher thread.
        /// </summary>
        private void BlueScoringElementChanged(ScoringElementChangedData dataParam)
        {
            ProcessScoringElementChanged(AllianceType.Blue, dataParam);
        }

        /// <summary>
        /// Entry point for red-alliance scoring reports, already on the dispatcher thread.
        /// </summary>
        private void RedScoringElementChanged(ScoringElementChangedData dataParam)
        {
            ProcessScoringElementChanged(AllianceType.Red, dataParam);
        }

        /// <summary>
        /// Reports from either alliance set the same HubUpperOn and HubLowerOn properties. A value
        /// is copied only when its flag is in ScoringElementChanged, so a report flagging only
        /// State_MotorLow leaves HubUpperOn as it was.
        /// </summary>
        private void ProcessScoringElementChanged(AllianceType allianceParam, ScoringElementChangedData dataParam)
        {
            // HasFlag tests the bit, so a report whose changed mask holds both motor flags updates
            // both properties in one call.
            if (dataParam.ScoringElementChanged.HasFlag(ScoringElementChangeType.State_MotorHigh))
            {
                HubUpperOn = dataParam.State_MotorHighOn;
                logger.LogTrace("{1}:{2}", ScoringElementChangeType.State_MotorHigh, dataParam.State_MotorHighOn);
            }

            if (dataParam.ScoringElementChanged.HasFlag(ScoringElementChangeType.State_MotorLow))
            {
                HubLowerOn = dataParam.State_MotorLowOn;
                logger.LogTrace("{1}:{2}", ScoringElementChangeType.State_MotorLow, dataParam.State_MotorLowOn);
            }
        }

        private void onHubMotorLower()
        {
        }

        private void onHubMotorUpper()
        {
        }

        #region Bindable Properties
        /// <summary>
        /// Shown lower-motor state. SetProperty raises PropertyChanged only when the value actually
        /// differs.
        /// </summary>
        public bool HubLowerOn
        {
            get => hubLowerOn;
            set => SetProperty(ref hubLowerOn, value);
        }

        /// <summary>
        /// Shown upper-motor state, written by the same two report paths as HubLowerOn.
        /// </summary>
        public bool HubUpperOn
        {
            get => hubUpperOn;
            set => SetProperty(ref hubUpperOn, value);
        }

        /// <summary>
        /// Status text for blue driver station A; the ping flag beside it is a separate property.
        /// </summary>
        public string DriverStationBluePckAStatus
        {
            get { return driverStationBluePckAStatus; }
            set { SetProperty(ref driverStationBluePckAStatus, value); }
        }

        public bool DriverStationBluePckAPing
        {
            get { return driverStationBluePckAPing; }
            set { SetProperty(ref driverStationBluePckAPing, value); }
        }

        public string DriverStationBluePckBStatus
        {
            get { return driverStationBluePckBStatus; }
            set { SetProperty(ref driverStationBluePckBStatus, value); }
        }

        public bool DriverStationBluePckBPing
        {
            get { return driverStationBluePckBPing; }
            set { SetProperty(ref driverStationBluePckBPing, value); }
        }

        /// <summary>
        /// The red station A fields carry a leading underscore, unlike their blue counterparts; the
        /// property names follow the same pattern as the others.
        /// </summary>
        public string DriverStationRedPckAStatus
        {
            get { return _driverStationRedPckAStatus; }
            set { SetProperty(ref _driverStationRedPckAStatus, value); }
        }

        public bool DriverStationRedPckAPing
        {
            get { return _driverStationRedPckAPing; }
            set { SetProperty(ref _driverStationRedPckAPing, value); }
        }
        public string DriverStationRedPckBStatus
        {
            get { return driverStationRedPckBStatus; }
            set { SetProperty(ref driverStationRedPckBStatus, value); }
        }

        public bool DriverStationRedPckBPing
        {
            get { return driverStationRedPckBPing; }
            set { SetProperty(ref driverStationRedPckBPing, value); }
        }

        /// <summary>
        /// Ping indicator for the spare unit, with no status-text partner.
        /// </summary>
        public bool SparePckPing
        {
            get { return sparePckPing; }
            set { SetProperty(ref sparePckPing, value); }
        }
        /// <summary>
        /// Lighting mode chosen for the blue driver station; a two-way binding to a selector built
        /// from GoalLightItems can set it.
        /// </summary>
        public DriverStationLightingType DriverStationLightBlue
        {
            get => driverStationLightBlue;
            set => SetProperty(ref driverStationLightBlue, value);
        }
        public DriverStationLightingType DriverStationLightRed
        {
            get => driverStationLightRed;
            set => SetProperty(ref driverStationLightRed, value);
        }

        #region Color Sensors and Chutes
        /// <summary>
        /// Color readings for the eight chute sensors, named by level (High/Low) and position
        /// (Near, Far, Blue, Red).
        /// </summary>
        public ColorSensorColorType ColorSensor_HighFar
        {
            get => colorSensor_HighFar;
            set => SetProperty(ref colorSensor_HighFar, value);
        }
        public ColorSensorColorType ColorSensor_HighBlue
        {
            get => colorSensor_HighBlue;
            set => SetProperty(ref colorSensor_HighBlue, value);
        }
        public ColorSensorColorType ColorSensor_LowFar
        {
            get => colorSensor_LowFar;
            set => SetProperty(ref colorSensor_LowFar, value);
        }
        public ColorSensorColorType ColorSensor_LowBlue
        {
            get => colorSensor_LowBlue;
            set => SetProperty(ref colorSensor_LowBlue, value);
        }
        public ColorSensorColorType ColorSensor_HighNear
        {
            get => colorSensor_HighNear;
            set => SetProperty(ref colorSensor_HighNear, value);
        }
        public ColorSensorColorType ColorSensor_HighRed
        {
            get => colorSensor_HighRed;
            set => SetProperty(ref colorSensor_HighRed, value);
        }
        public ColorSensorColorType ColorSensor_LowNear
        {
            get => colorSensor_LowNear;
            set => SetProperty(ref colorSensor_LowNear, value);
        }
        public ColorSensorColorType ColorSensor_LowRed
        {
            get => colorSensor_LowRed;
            set => SetProperty(ref colorSensor_LowRed, value);
        }

        /// <summary>
        /// The trace line is written before SetProperty, so every assignment is logged, including
        /// ones that leave the value unchanged and raise no notification.
        /// </summary>
        public bool ChuteLowerNearErrors
        {
            get => _chuteLowerNearErrors;
            set
            {
                logger.LogTrace("CargoLowerNearStatus: {0}", value);
                SetProperty(ref _chuteLowerNearErrors, value);
            }
        }
        /// <summary>
        /// The same log-then-set pattern repeats for the other seven chute error properties.
        /// </summary>
        public bool ChuteLowerFarErrors
        {
            get => _chuteLowerFarErrors;
            set
            {
                logger.LogTrace("CargoLowerFarStatus: {0}", value);
                SetProperty(ref _chuteLowerFarErrors, value);
            }
        }
        public bool ChuteLowerBlueErrors
        {
            get => _chuteLowerBlueErrors;
            set
            {
                logger.LogTrace("CargoLowerBlueStatus: {0}", value);
                SetProperty(ref _chuteLowerBlueErrors, value);
            }
        }
        public bool ChuteLowerRedErrors
        {
            get => _chuteLowerRedErrors;
            set
            {
                logger.LogTrace("CargoLowerRedStatus: {0}", value);
                SetProperty(ref _chuteLowerRedErrors, value);
            }
        }

        public bool ChuteUpperNearErrors
        {
            get => _chuteUpperNearErrors;
            set
            {
                logger.LogTrace("CargoUpperNearStatus: {0}", value);
                SetProperty(ref _chuteUpperNearErrors, value);
            }
        }
        public bool ChuteUpperFarErrors
        {
            get => _chuteUpperFarErrors;
            set
            {
                logger.LogTrace("CargoUpperFarStatus: {0}", value);
                SetProperty(ref _chuteUpperFarErrors, value);
            }
        }
        public bool ChuteUpperBlueErrors
        {
            get => _chuteUpperBlueErrors;
            set
            {
                logger.LogTrace("CargoUpperBlueStatus: {0}", value);
                SetProperty(ref _chuteUpperBlueErrors, value);
            }
        }
        public bool ChuteUpperRedErrors
        {
            get => _chuteUpperRedErrors;
            set
            {
                logger.LogTrace("CargoUpperRedStatus: {0}", value);
                SetProperty(ref _chuteUpperRedErrors, value);
            }
        }

        /// <summary>
        /// HardwareErrorsChanged builds this text with repeated +=, so each partial string passes
        /// through this setter, is logged, and can raise PropertyChanged.
        /// </summary>
        public string CargoLowerNearStatusMessage
        {
            get => cargoLowerNearStatusMessage;
            set
            {
                logger.LogTrace("CargoLowerNearStatusMessage: {0}", value);
                SetProperty(ref cargoLowerNearStatusMessage, value);
            }
        }
        public string CargoLowerFarStatusMessage
        {
            get => cargoLowerFarStatusMessage;
            set
            {
                logger.LogTrace("CargoLowerFarStatusMessage: {0}", value);
                SetProperty(ref cargoLowerFarStatusMessage, value);
            }
        }
        public string CargoLowerBlueStatusMessage
        {
            get => cargoLowerBlueStatusMessage;
            set
            {
                logger.LogTrace("CargoLowerBlueStatusMessage: {0}", value);
                SetProperty(ref cargoLowerBlueStatusMessage, value);
            }
        }
        public string CargoLowerRedStatusMessage
        {
            get => cargoLowerRedStatusMessage;
            set
            {
                logger.LogTrace("CargoLowerRedStatusMessage: {0}", value);
                SetProperty(ref cargoLowerRedStatusMessage, value);
            }
        }

        /// <summary>
        /// Upper-chute status text follows the same log-then-set pattern as the lower ones.
        /// </summary>
        public string CargoUpperNearStatusMessage
        {
            get => cargoUpperNearStatusMessage;
            set
            {
                logger.LogTrace("CargoUpperNearStatusMessage: {0}", value);
                SetProperty(ref cargoUpperNearStatusMessage, value);
            }
        }
        public string CargoUpperFarStatusMessage
        {
            get => cargoUpperFarStatusMessage;
            set
            {
                logger.LogTrace("CargoUpperFarStatusMessage: {0}", value);
                SetProperty(ref cargoUpperFarStatusMessage, value);
            }
        }
        public string CargoUpperBlueStatusMessage
        {
            get => cargoUpperBlueStatusMessage;
            set
            {
                logger.LogTrace("CargoUpperBlueStatusMessage: {0}", value);
                SetProperty(ref cargoUpperBlueStatusMessage, value);
            }
        }
        public string CargoUpperRedStatusMessage
        {
            get => cargoUpperRedStatusMessage;
            set
            {
                logger.LogTrace("CargoUpperRedStatusMessage: {0}", value);
                SetProperty(ref cargoUpperRedStatusMessage, value);
            }
        }

        /// <summary>
        /// Online state for the hardware flagged ExitHardware_Online; it gates nothing else in this
        /// class.
        /// </summary>
        public bool HubIO 
        { 
            get => hubIO;
            set => SetProperty(ref hubIO, value); 
        }

        /// <summary>
        /// Online state of the red-side hardware. While false, HardwareErrorsChanged skips the Near
        /// and Red chutes, and their text stays as OnPLCIOStatusChanged_GameSpecific left it.
        /// </summary>
        public bool HubRedIO
        {
            get => hubRedIO;
            set => SetProperty(ref hubRedIO, value);
        }

        /// <summary>
        /// Online state of the blue-side hardware, gating the Far and Blue chutes in the same way.
        /// </summary>
        public bool HubBlueIO
        {
            get => hubBlueIO;
            set => SetProperty(ref hubBlueIO, value);
        }

        /// <summary>
        /// Online state for the hardware flagged AccLamp_Online; it only feeds its own indicator.
        /// </summary>
        public bool HubACC
        {
            get => hubACC;
            set => SetProperty(ref hubACC, value);
        }

        /// <summary>
        /// IOStatusChanged says which bits this report carries, and IOStatusValue holds their
        /// current values. A bit absent from IOStatusChanged leaves its property as it was, even if
        /// IOStatusValue lacks it.
        /// </summary>
        private void OnPLCIOStatusChanged_GameSpecific(PLCIOStatusChangedData_GameSpecific statusChanged)
        {
            try
            {
                // Example: changed = ExitHardware_Online and value = 0 gives HubIO = false; a
                // report whose changed mask lacks that bit does not touch HubIO.
                if (statusChanged.IOStatusChanged.HasFlag(IOStatusChange.ExitHardware_Online))
                {
                    HubIO = statusChanged.IOStatusValue.HasFlag(IOStatusChange.ExitHardware_Online);
                }

                // Red-side online state also controls the Near chutes, and both lower and upper
                // chutes are affected.
                if (statusChanged.IOStatusChanged.HasFlag(IOStatusChange.OppHub2Lamp_Online))
                {
                    HubRedIO = statusChanged.IOStatusValue.HasFlag(IOStatusChange.OppHub2Lamp_Online);
                    // Going offline marks all four red-side chutes in error with a fixed text. The
                    // cached error bits are not cleared here, so when the side returns, the next
                    // hardware report combines them with any newly flagged bits.
                    if (!HubRedIO)     // Red Chute Errors
                    {
                        ChuteLowerRedErrors = true;
                        CargoLowerRedStatusMessage = "Mini SCC Not Connected";

                        ChuteLowerNearErrors = true;
                        CargoLowerNearStatusMessage = "Mini SCC Not Connected";

                        ChuteUpperRedErrors = true;
                        CargoUpperRedStatusMessage = "Mini SCC Not Connected";

                        ChuteUpperNearErrors = true;
                        CargoUpperNearStatusMessage = "Mini SCC Not Connected";
                    }

                    // Runs on both transitions. The reply, if it arrives as
                    // HardwareErrors_Changed, is handled by HardwareErrorsChanged, which only
                    // touches this side's chutes once HubRedIO is true.
                    gameSpecificClient.HardwareErrors_RequestUpdate();
                }

                // Blue-side online state, which also controls the Far chutes.
                if (statusChanged.IOStatusChanged.HasFlag(IOStatusChange.OppHub1Lamp_Online))
                {
                    HubBlueIO = statusChanged.IOStatusValue.HasFlag(IOStatusChange.OppHub1Lamp_Online);
                    // Same offline handling as the red side, applied to the Blue and Far chutes.
                    if (!HubBlueIO)     // Blue Chute Errors
                    {
                        ChuteLowerBlueErrors = true;
                        CargoLowerBlueStatusMessage = "Mini SCC Not Connected";

                        ChuteLowerFarErrors = true;
                        CargoLowerFarStatusMessage = "Mini SCC Not Connected";

                        ChuteUpperBlueErrors = true;
                        CargoUpperBlueStatusMessage = "Mini SCC Not Connected";

                        ChuteUpperFarErrors = true;
                        CargoUpperFarStatusMessage = "Mini SCC Not Connected";
                    }

                    // Requested after any blue-side change, whether the side came online or went
                    // offline.
                    gameSpecificClient.HardwareErrors_RequestUpdate();
                }

                // Online state for the accessory lamp hardware; it has no chute side effects.
                if (statusChanged.IOStatusChanged.HasFlag(IOStatusChange.AccLamp_Online))
                {
                    HubACC = statusChanged.IOStatusValue.HasFlag(IOStatusChange.AccLamp_Online);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so a bad report does not escape into the
                // dispatcher. Flags handled before the throw keep their new values.
                logger.LogError(ex, $"Error processing {nameof(OnPLCIOStatusChanged_GameSpecific)}");
            }

        }

        /// <summary>
        /// Copies each flagged field into its property. Motor flags here write the same properties
        /// as scoring reports, and the eight color-sensor flags each map to one sensor property.
        /// </summary>
        private void FieldTestElementChanged(FieldTestElementChangedData fieldTestChanged)
        {
            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.MotorLowerChanged))
            {
                HubLowerOn = fieldTestChanged.MotorLower;
                logger.LogTrace("Motor Lower Changed:{0}:{1}", FieldTestElementChangeType.MotorLowerChanged, fieldTestChanged.MotorLower);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.MotorUpperChanged))
            {
                HubUpperOn = fieldTestChanged.MotorUpper;
                logger.LogTrace("Motor Upper Changed:{0}:{1}", FieldTestElementChangeType.MotorUpperChanged, fieldTestChanged.MotorUpper);
            }

            // Unlike hardware errors, color readings are applied whatever the online state of the
            // red or blue side.
            if(fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_High_Near_Changed))
            {
                ColorSensor_HighNear = fieldTestChanged.ColorSensor_High_Near;
                logger.LogTrace("Color Sensor High Near Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_High_Near_Changed, fieldTestChanged.ColorSensor_High_Near);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_High_Far_Changed))
            {
                ColorSensor_HighFar = fieldTestChanged.ColorSensor_High_Far;
                logger.LogTrace("Color Sensor High Far Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_High_Far_Changed, fieldTestChanged.ColorSensor_High_Far);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_High_Blue_Changed))
            {
                ColorSensor_HighBlue = fieldTestChanged.ColorSensor_High_Blue;
                logger.LogTrace("Color Sensor High Blue Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_High_Blue_Changed, fieldTestChanged.ColorSensor_High_Blue);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_High_Red_Changed))
            {
                ColorSensor_HighRed = fieldTestChanged.ColorSensor_High_Red;
                logger.LogTrace("Color Sensor High Red Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_High_Red_Changed, fieldTestChanged.ColorSensor_High_Red);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_Low_Near_Changed))
            {
                ColorSensor_LowNear = fieldTestChanged.ColorSensor_Low_Near;
                logger.LogTrace("Color Sensor Low Near Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_Low_Near_Changed, fieldTestChanged.ColorSensor_Low_Near);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_Low_Blue_Changed))
            {
                ColorSensor_LowBlue = fieldTestChanged.ColorSensor_Low_Blue;
                logger.LogTrace("Color Sensor Low Blue Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_Low_Blue_Changed, fieldTestChanged.ColorSensor_Low_Blue);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_Low_Far_Changed))
            {
                ColorSensor_LowFar = fieldTestChanged.ColorSensor_Low_Far;
                logger.LogTrace("Color Sensor Low Far Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_Low_Far_Changed, fieldTestChanged.ColorSensor_Low_Far);
            }

            if (fieldTestChanged.FieldTestElementChanged.HasFlag(FieldTestElementChangeType.ColorSensor_Low_Red_Changed))
            {
                ColorSensor_LowRed = fieldTestChanged.ColorSensor_Low_Red;
                logger.LogTrace("Color Sensor Low Red Changed:{0}:{1}", FieldTestElementChangeType.ColorSensor_Low_Red_Changed, fieldTestChanged.ColorSensor_Low_Red);
            }
        }

        /// <summary>
        /// Runs in four blocks: lower Near/Red (red side), lower Far/Blue (blue side), upper
        /// Near/Red (red side), and upper Far/Blue (blue side). Each block first caches the flagged
        /// error bits, then ORs each chute's four bits into its error property and rebuilds its
        /// status text. A side that is offline leaves its chutes and cached bits untouched.
        /// </summary>
        private void HardwareErrorsChanged(HardwareErrorsChangedData errorsChanged)
        {
            // Lower red-side chutes are updated only while the red-side hardware is online.
            if (HubRedIO)
            {
                // The bit is cached only when flagged as changed. Example: a report flagging only
                // Error_SensorA_Low_Near with value true sets LowNear_SensorABlocked and keeps the
                // other three LowNear bits.
                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_Low_Near))
                {
                    logger.LogTrace("Color Sensor Low Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_Low_Near, errorsChanged.Error_ColorSensor_Low_Near);
                    LowNear_ColorSensor = errorsChanged.Error_ColorSensor_Low_Near;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_Low_Near))
                {
                    logger.LogTrace("Color Sensor Low Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_Low_Near, errorsChanged.Error_CsFault_Low_Near);
                    LowNear_CsFault = errorsChanged.Error_CsFault_Low_Near;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_Low_Near))
                {
                    logger.LogTrace("Sensor A Low Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_Low_Near, errorsChanged.Error_SensorA_Low_Near);
                    LowNear_SensorABlocked = errorsChanged.Error_SensorA_Low_Near;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_Low_Near))
                {
                    logger.LogTrace("Sensor B Low Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_Low_Near, errorsChanged.Error_SensorB_Low_Near);
                    LowNear_SensorBBlocked = errorsChanged.Error_SensorB_Low_Near;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_Low_Red))
                {
                    logger.LogTrace("Color Sensor Low Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_Low_Red, errorsChanged.Error_ColorSensor_Low_Red);
                    LowRed_ColorSensor = errorsChanged.Error_ColorSensor_Low_Red;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_Low_Red))
                {
                    logger.LogTrace("Color Sensor Low Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_Low_Red, errorsChanged.Error_CsFault_Low_Red);
                    LowRed_CsFault = errorsChanged.Error_CsFault_Low_Red;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_Low_Red))
                {
                    logger.LogTrace("Color Sensor Low Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_Low_Red, errorsChanged.Error_SensorA_Low_Red);
                    LowRed_SensorABlocked = errorsChanged.Error_SensorA_Low_Red;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_Low_Red))
                {
                    logger.LogTrace("Color Sensor Low Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_Low_Red, errorsChanged.Error_SensorB_Low_Red);
                    LowRed_SensorBBlocked = errorsChanged.Error_SensorB_Low_Red;
                }

                // The combined flags are recomputed from the cache on every report handled while
                // the side is online, even if the report flagged nothing for these chutes.
                ChuteLowerNearErrors = LowNear_ColorSensor || LowNear_CsFault || LowNear_SensorABlocked || LowNear_SensorBBlocked;
                ChuteLowerRedErrors = LowRed_ColorSensor || LowRed_CsFault || LowRed_SensorABlocked || LowRed_SensorBBlocked;

                // Example: with LowNear_ColorSensor and LowNear_SensorBBlocked set, the text
                // becomes colorSensorErrorMessage + ", " + sensorBErrorMessage. With only
                // LowNear_CsFault set, it is colorSensorFaultErrorMessage + ", ", because only the
                // sensor-B piece is appended without a separator.
                if (ChuteLowerNearErrors)
                {
                    // Reset before appending, since the text from the previous report would
                    // otherwise be extended. The order of appends fixes the order of the pieces in
                    // the text.
                    CargoLowerNearStatusMessage = "";
                    if (LowNear_ColorSensor)
                        CargoLowerNearStatusMessage += colorSensorErrorMessage + ", ";

                    if (LowNear_CsFault)
                        CargoLowerNearStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (LowNear_SensorABlocked)
                        CargoLowerNearStatusMessage += sensorAErrorMessage + ", ";

                    if (LowNear_SensorBBlocked)
                        CargoLowerNearStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    // Clearing all four bits replaces any earlier error text, including the
                    // offline text set by the PLC handler.
                    CargoLowerNearStatusMessage = chuteNoErrors;
                }

                // Same construction as the Near chute, using the LowRed bits.
                if (ChuteLowerRedErrors)
                {
                    CargoLowerRedStatusMessage = "";
                    if (LowRed_ColorSensor)
                        CargoLowerRedStatusMessage += colorSensorErrorMessage + ", ";

                    if (LowRed_CsFault)
                        CargoLowerRedStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (LowRed_SensorABlocked)
                        CargoLowerRedStatusMessage += sensorAErrorMessage + ", ";

                    if (LowRed_SensorBBlocked)
                        CargoLowerRedStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    CargoLowerRedStatusMessage = chuteNoErrors;
                }
            }

            // Lower blue-side chutes are updated only while the blue-side hardware is online.
            if (HubBlueIO)
            {
                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_Low_Far))
                {
                    logger.LogTrace("Color Sensor Low Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_Low_Far, errorsChanged.Error_ColorSensor_Low_Far);
                    LowFar_ColorSensor = errorsChanged.Error_ColorSensor_Low_Far;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_Low_Far))
                {
                    logger.LogTrace("Color Sensor Low Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_Low_Far, errorsChanged.Error_CsFault_Low_Far);
                    LowFar_CsFault = errorsChanged.Error_CsFault_Low_Far;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_Low_Far))
                {
                    logger.LogTrace("Color Sensor Low Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_Low_Far, errorsChanged.Error_SensorA_Low_Far);
                    LowFar_SensorABlocked = errorsChanged.Error_SensorA_Low_Far;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_Low_Far))
                {
                    logger.LogTrace("Color Sensor Low Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_Low_Far, errorsChanged.Error_SensorB_Low_Far);
                    LowFar_SensorBBlocked = errorsChanged.Error_SensorB_Low_Far;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_Low_Blue))
                {
                    logger.LogTrace("Color Sensor Low Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_Low_Blue, errorsChanged.Error_ColorSensor_Low_Blue);
                    LowBlue_ColorSensor = errorsChanged.Error_ColorSensor_Low_Blue;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_Low_Blue))
                {
                    logger.LogTrace("Color Sensor Low Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_Low_Blue, errorsChanged.Error_CsFault_Low_Blue);
                    LowBlue_CsFault = errorsChanged.Error_CsFault_Low_Blue;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_Low_Blue))
                {
                    logger.LogTrace("Color Sensor Low Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_Low_Blue, errorsChanged.Error_SensorA_Low_Blue);
                    LowBlue_SensorABlocked = errorsChanged.Error_SensorA_Low_Blue;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_Low_Blue))
                {
                    logger.LogTrace("Color Sensor Low Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_Low_Blue, errorsChanged.Error_SensorB_Low_Blue);
                    LowBlue_SensorBBlocked = errorsChanged.Error_SensorB_Low_Blue;
                }

                // Far and Blue chute errors are the OR of their four cached bits, as on the red
                // side.
                ChuteLowerFarErrors = LowFar_ColorSensor || LowFar_CsFault || LowFar_SensorABlocked || LowFar_SensorBBlocked;
                ChuteLowerBlueErrors = LowBlue_ColorSensor || LowBlue_CsFault || LowBlue_SensorABlocked || LowBlue_SensorBBlocked;

                // The text is built in the same order as for the other chutes: color sensor,
                // sensor fault, sensor A, then sensor B.
                if (ChuteLowerFarErrors)
                {
                    CargoLowerFarStatusMessage = "";
                    if (LowFar_ColorSensor)
                        CargoLowerFarStatusMessage += colorSensorErrorMessage + ", ";

                    if (LowFar_CsFault)
                        CargoLowerFarStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (LowFar_SensorABlocked)
                        CargoLowerFarStatusMessage += sensorAErrorMessage + ", ";

                    if (LowFar_SensorBBlocked)
                        CargoLowerFarStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    CargoLowerFarStatusMessage = chuteNoErrors;
                }


                if (ChuteLowerBlueErrors)
                {
                    CargoLowerBlueStatusMessage = "";
                    if (LowBlue_ColorSensor)
                        CargoLowerBlueStatusMessage += colorSensorErrorMessage + ", ";

                    if (LowBlue_CsFault)
                        CargoLowerBlueStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (LowBlue_SensorABlocked)
                        CargoLowerBlueStatusMessage += sensorAErrorMessage + ", ";

                    if (LowBlue_SensorBBlocked)
                        CargoLowerBlueStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    CargoLowerBlueStatusMessage = chuteNoErrors;
                }
            }

            // A second red-side block for the upper chutes; HubRedIO is read again, but nothing
            // between the two blocks changes it.
            if (HubRedIO)
            {
                // Upper Near bits are cached the same way as the lower ones, keyed by the High
                // flags.
                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_High_Near))
                {
                    logger.LogTrace("Color Sensor High Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_High_Near, errorsChanged.Error_ColorSensor_High_Near);
                    HighNear_ColorSensor = errorsChanged.Error_ColorSensor_High_Near;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_High_Near))
                {
                    logger.LogTrace("Color Sensor High Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_High_Near, errorsChanged.Error_CsFault_High_Near);
                    HighNear_CsFault = errorsChanged.Error_CsFault_High_Near;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_High_Near))
                {
                    logger.LogTrace("Color Sensor High Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_High_Near, errorsChanged.Error_SensorA_High_Near);
                    HighNear_SensorABlocked = errorsChanged.Error_SensorA_High_Near;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_High_Near))
                {
                    logger.LogTrace("Color Sensor High Near Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_High_Near, errorsChanged.Error_SensorB_High_Near);
                    HighNear_SensorBBlocked = errorsChanged.Error_SensorB_High_Near;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_High_Red))
                {
                    logger.LogTrace("Color Sensor High Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_High_Red, errorsChanged.Error_ColorSensor_High_Red);
                    HighRed_ColorSensor = errorsChanged.Error_ColorSensor_High_Red;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_High_Red))
                {
                    logger.LogTrace("Color Sensor High Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_High_Red, errorsChanged.Error_CsFault_High_Red);
                    HighRed_CsFault = errorsChanged.Error_CsFault_High_Red;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_High_Red))
                {
                    logger.LogTrace("Color Sensor High Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_High_Red, errorsChanged.Error_SensorA_High_Red);
                    HighRed_SensorABlocked = errorsChanged.Error_SensorA_High_Red;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_High_Red))
                {
                    logger.LogTrace("Color Sensor High Red Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_High_Red, errorsChanged.Error_SensorB_High_Red);
                    HighRed_SensorBBlocked = errorsChanged.Error_SensorB_High_Red;
                }

                // Upper chute errors are the OR of their four cached bits.
                ChuteUpperNearErrors = HighNear_ColorSensor || HighNear_CsFault || HighNear_SensorABlocked || HighNear_SensorBBlocked;
                ChuteUpperRedErrors = HighRed_ColorSensor || HighRed_CsFault || HighRed_SensorABlocked || HighRed_SensorBBlocked;

                // With HubRedIO already true on entering this block, the branch follows
                // ChuteUpperNearErrors alone.
                if (ChuteUpperNearErrors && HubRedIO)
                {
                    CargoUpperNearStatusMessage = "";
                    if (HighNear_ColorSensor)
                        CargoUpperNearStatusMessage += colorSensorErrorMessage + ", ";

                    if (HighNear_CsFault)
                        CargoUpperNearStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (HighNear_SensorABlocked)
                        CargoUpperNearStatusMessage += sensorAErrorMessage + ", ";

                    if (HighNear_SensorBBlocked)
                        CargoUpperNearStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    // A chute with no cached error bit shows chuteNoErrors.
                    CargoUpperNearStatusMessage = chuteNoErrors;
                }

                // Same construction for the upper Red chute, using the HighRed bits.
                if (ChuteUpperRedErrors && HubRedIO)
                {
                    CargoUpperRedStatusMessage = "";
                    if (HighRed_ColorSensor)
                        CargoUpperRedStatusMessage += colorSensorErrorMessage + ", ";

                    if (HighRed_CsFault)
                        CargoUpperRedStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (HighRed_SensorABlocked)
                        CargoUpperRedStatusMessage += sensorAErrorMessage + ", ";

                    if (HighRed_SensorBBlocked)
                        CargoUpperRedStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    CargoUpperRedStatusMessage = chuteNoErrors;
                }
            }

            // Upper blue-side chutes are updated only while the blue-side hardware is online.
            if (HubBlueIO)
            {

                // Upper Far bits are cached in the same way as the others.
                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_High_Far))
                {
                    logger.LogTrace("Color Sensor High Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_High_Far, errorsChanged.Error_ColorSensor_High_Far);
                    HighFar_ColorSensor = errorsChanged.Error_ColorSensor_High_Far;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_High_Far))
                {
                    logger.LogTrace("Color Sensor High Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_High_Far, errorsChanged.Error_CsFault_High_Far);
                    HighFar_CsFault = errorsChanged.Error_CsFault_High_Far;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_High_Far))
                {
                    logger.LogTrace("Color Sensor High Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_High_Far, errorsChanged.Error_SensorA_High_Far);
                    HighFar_SensorABlocked = errorsChanged.Error_SensorA_High_Far;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_High_Far))
                {
                    logger.LogTrace("Color Sensor High Far Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_High_Far, errorsChanged.Error_SensorB_High_Far);
                    HighFar_SensorBBlocked = errorsChanged.Error_SensorB_High_Far;
                }

                //BLUE
                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_ColorSensor_High_Blue))
                {
                    logger.LogTrace("Color Sensor High Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_ColorSensor_High_Blue, errorsChanged.Error_ColorSensor_High_Blue);
                    HighBlue_ColorSensor = errorsChanged.Error_ColorSensor_High_Blue;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_CsFault_High_Blue))
                {
                    logger.LogTrace("Color Sensor High Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_CsFault_High_Blue, errorsChanged.Error_CsFault_High_Blue);
                    HighBlue_CsFault = errorsChanged.Error_CsFault_High_Blue;
                }


                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorA_High_Blue))
                {
                    logger.LogTrace("Color Sensor High Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorA_High_Blue, errorsChanged.Error_SensorA_High_Blue);
                    HighBlue_SensorABlocked = errorsChanged.Error_SensorA_High_Blue;
                }

                if (errorsChanged.HardwareErrorsChanged.HasFlag(SensorHardwareErrors.Error_SensorB_High_Blue))
                {
                    logger.LogTrace("Color Sensor High Blue Status Changed:{0}:{1}", SensorHardwareErrors.Error_SensorB_High_Blue, errorsChanged.Error_SensorB_High_Blue);
                    HighBlue_SensorBBlocked = errorsChanged.Error_SensorB_High_Blue;
                }


                // Combined errors for the upper Far and Blue chutes.
                ChuteUpperFarErrors = HighFar_ColorSensor || HighFar_CsFault || HighFar_SensorABlocked || HighFar_SensorBBlocked;
                ChuteUpperBlueErrors = HighBlue_ColorSensor || HighBlue_CsFault || HighBlue_SensorABlocked || HighBlue_SensorBBlocked;

                // HubBlueIO is known true here, so the branch follows ChuteUpperFarErrors.
                if (ChuteUpperFarErrors && HubBlueIO)
                {
                    CargoUpperFarStatusMessage = "";
                    if (HighFar_ColorSensor)
                        CargoUpperFarStatusMessage += colorSensorErrorMessage + ", ";

                    if (HighFar_CsFault)
                        CargoUpperFarStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (HighFar_SensorABlocked)
                        CargoUpperFarStatusMessage += sensorAErrorMessage + ", ";

                    if (HighFar_SensorBBlocked)
                        CargoUpperFarStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    CargoUpperFarStatusMessage = chuteNoErrors;
                }

                // Same construction for the upper Blue chute, using the HighBlue bits.
                if (ChuteUpperBlueErrors && HubBlueIO)
                {
                    CargoUpperBlueStatusMessage = "";
                    if (HighBlue_ColorSensor)
                        CargoUpperBlueStatusMessage += colorSensorErrorMessage + ", ";

                    if (HighBlue_CsFault)
                        CargoUpperBlueStatusMessage += colorSensorFaultErrorMessage + ", ";

                    if (HighBlue_SensorABlocked)
                        CargoUpperBlueStatusMessage += sensorAErrorMessage + ", ";

                    if (HighBlue_SensorBBlocked)
                        CargoUpperBlueStatusMessage += sensorBErrorMessage;
                }
                else
                {
                    CargoUpperBlueStatusMessage = chuteNoErrors;
                }
            }

        }
        #endregion
        #endregion

        /// <summary>
        /// Removes the hub handlers and stops the finalizer from running, since nothing remains for
        /// it to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only if Dispose was never called. Dispose(false) skips the handler disposal, so
        /// reaching here releases nothing.
        /// </summary>
        ~FieldTestGameSpecificViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the disposing path touches the handler registrations, as they are managed objects.
        /// The null-conditional calls allow for a handler field that was never assigned.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                blueScoringElementChangedHandler?.Dispose();
                redScoringElementChangedHandler?.Dispose();
                plcIOStatusChangedHandler?.Dispose();
                hardwareErrorsChangedHandler?.Dispose();
                fieldTestElementsChangedHandler?.Dispose();
            }
        }

        /// <summary>
        /// Called on the connection's receive thread. InvokeAsync queues the update to the UI
        /// dispatcher and is not awaited, so this returns at once and any exception surfaces on the
        /// dispatcher, where the handler's catch logs it.
        /// </summary>
        void DispatchPLCIOStatusChanged(PLCIOStatusChangedData_GameSpecific data)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                OnPLCIOStatusChanged_GameSpecific(data);
            });
        }
    }
}
