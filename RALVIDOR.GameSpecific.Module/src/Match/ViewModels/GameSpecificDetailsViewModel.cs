/*
 * Holds game-specific match details for binding: period times, scoring delays, a manual-scoring
 * flag, upper and lower motor modes, pulse durations, cargo thresholds, cargo counts, miscount
 * flags, and exit status for the upper and lower hub. Every settable property notifies through
 * Prism's SetProperty except GameSpecificDetailsAreEditable's companion hook and
 * GameSpecificController, which is a plain field. The constructor and Reset both put new count and
 * status objects in place, so bound views never see null there. GameDetailsStatusInfo groups four
 * exit statuses and creates them at construction.
 */
using RALVIDOR.Common;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;

using Prism.Commands;
using Prism.Mvvm;


using Microsoft.Extensions.Logging;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class GameSpecificDetailsViewModel : BindableBase, IGameSpecificDetailsViewModel
    {
        private IGameSpecificMatchController gameSpecificController;
        private IMessageBoxService messageBoxService;
        private ILogger logger;

        /// <summary>
        /// Counts are set through properties, but the hub status objects are written to their
        /// fields directly, so only the count properties raise notifications here.
        /// </summary>
        public GameSpecificDetailsViewModel(IMessageBoxService messageBoxServiceParam, ILogger<GameSpecificDetailsViewModel> loggerParam) 
        {
            messageBoxService = messageBoxServiceParam;
            logger = loggerParam;

            RawTotalCargoCounts = new HubCargoCounts();
            CargoMiscounts = new HubCargoCounts();
            upperHubStatusInfo = new GameDetailsStatusInfo();
            lowerHubStatusInfo = new GameDetailsStatusInfo();
            // Details start editable.
            GameSpecificDetailsAreEditable = true;
        }

        /// <summary>
        /// Replaces only the count and status objects, through the properties so bindings refresh.
        /// Times, delays, thresholds, motor modes and miscount flags keep their values.
        /// </summary>
        public void Reset()
        {
            CargoMiscounts = new HubCargoCounts();
            RawTotalCargoCounts = new HubCargoCounts();
            UpperHubStatusInfo = new GameDetailsStatusInfo();
            LowerHubStatusInfo = new GameDetailsStatusInfo();
        }

        /// <summary>
        /// Plain field access with no change notification, so bindings do not see a new controller.
        /// </summary>
        public IGameSpecificMatchController GameSpecificController
        {
            get => gameSpecificController;
            set => gameSpecificController = value;
        }

        public bool GameSpecificDetailsAreEditable 
        { 
            get => gameSpecificDetailsAreEditable; 
            set 
            { 
                // The editable flag is stored and notified before RaiseCanExecuteChanged is
                // called.
                SetProperty(ref gameSpecificDetailsAreEditable, value);
                RaiseCanExecuteChanged();
            } 
        }

        public int AutoTime { get => autoTime; set => SetProperty(ref autoTime, value); }
        public int TeleopTime { get => teleopTime; set => SetProperty(ref teleopTime, value); }
        public int TimeoutTime { get => timeoutTime; set => SetProperty(ref timeoutTime, value); }
        public int AutoScoringDelay { get => autoScoringDelay; set => SetProperty(ref autoScoringDelay, value); }
        public int TeleopScoringDelay { get => teleopScoringDelay; set => SetProperty(ref teleopScoringDelay, value); }

        public bool UsingManualScoring { get => usingManualScoring; set => SetProperty(ref usingManualScoring, value); }

        public string UpperMotorMode { get => upperMotorMode; set => SetProperty(ref upperMotorMode, value); }
        public string LowerMotorMode { get => lowerMotorMode; set => SetProperty(ref lowerMotorMode, value); }
        public int PulseOnDuration { get => pulseOnDuration; set => SetProperty(ref pulseOnDuration, value); }
        public int PulseOffDuration { get => pulseOffDuration; set => SetProperty(ref pulseOffDuration, value); }

        public int QuintetThreshold { get => quintetThreshold; set => SetProperty(ref quintetThreshold, value); }
        public int CargoBonusThresholdShort { get => cargoBonusThresholdShort; set => SetProperty(ref cargoBonusThresholdShort, value); }
        public int CargoBonusThresholdLong { get => cargoBonusThresholdLong; set => SetProperty(ref cargoBonusThresholdLong, value); }
        public HubCargoCounts CargoMiscounts { get => cargoMiscounts; set => SetProperty(ref cargoMiscounts, value); }
        private void RaiseCanExecuteChanged()
        {
        }

        /* Cargo Miscount Properties */
        public bool LowerHubAnyMiscounts { get => lower_anyMiscounts; set => SetProperty(ref lower_anyMiscounts, value); }
        public bool UpperHubAnyMiscounts { get => upper_anyMiscounts; set => SetProperty(ref upper_anyMiscounts, value); }
        public HubCargoCounts RawTotalCargoCounts { get => rawTotalCargoCounts; set => SetProperty(ref rawTotalCargoCounts, value); }

        /// <summary>
        /// A constant true with no backing field, and it never raises a change.
        /// </summary>
        public bool IsOffSeasonVersion { get => true; }

        /* Game Details */

        public GameDetailsStatusInfo UpperHubStatusInfo { get => upperHubStatusInfo; set => SetProperty(ref upperHubStatusInfo, value); }
        public GameDetailsStatusInfo LowerHubStatusInfo { get => lowerHubStatusInfo; set => SetProperty(ref lowerHubStatusInfo, value); }

        /// <summary>
        /// Backing fields for the properties above. They are declared after them, which C# allows.
        /// </summary>
        bool upper_anyMiscounts, lower_anyMiscounts;
        HubCargoCounts rawTotalCargoCounts, cargoMiscounts;
        GameDetailsStatusInfo upperHubStatusInfo, lowerHubStatusInfo;

        int autoTime, teleopTime, timeoutTime;
        int autoScoringDelay, teleopScoringDelay;
        bool usingManualScoring;
        string upperMotorMode, lowerMotorMode;
        int pulseOnDuration, pulseOffDuration;
        int quintetThreshold, cargoBonusThresholdShort, cargoBonusThresholdLong;
        bool gameSpecificDetailsAreEditable;
    }
    /// <summary>
    /// Holds four exit statuses, one for each of near, far, blue and red. UpperHubStatusInfo and
    /// LowerHubStatusInfo each hold one instance.
    /// </summary>
    public class GameDetailsStatusInfo : BindableBase
    {
        private GameDetailsExitStatus nearExitStatus, farExitStatus, blueExitStatus, redExitStatus;

        public GameDetailsExitStatus NearExitStatus { get => nearExitStatus; set => SetProperty(ref nearExitStatus, value); }
        public GameDetailsExitStatus FarExitStatus { get => farExitStatus; set => SetProperty(ref farExitStatus, value); }
        public GameDetailsExitStatus BlueExitStatus { get => blueExitStatus; set => SetProperty(ref blueExitStatus, value); }
        public GameDetailsExitStatus RedExitStatus { get => redExitStatus; set => SetProperty(ref redExitStatus, value); }
        /// <summary>
        /// Creates all four statuses at once, so a new instance, including those made by Reset, has
        /// no null exit status.
        /// </summary>
        public GameDetailsStatusInfo()
        {
            // init exit status
            NearExitStatus = new GameDetailsExitStatus();
            FarExitStatus = new GameDetailsExitStatus();
            BlueExitStatus = new GameDetailsExitStatus();
            RedExitStatus = new GameDetailsExitStatus();
        }
    }
}
