namespace RALVIDOR.GameSpecific.Module.Match.ViewModels;

#region using directives

using RALVIDOR.Common.Base.Enums;

using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.Infrastructure;

using Microsoft.Extensions.Logging;

using Prism.Commands;
using Prism.Mvvm;

using System;
using System.ComponentModel;
using System.Windows.Input;



#endregion

/// <summary>
/// An Alliance Scoring ViewModel
/// </summary>
public class AllianceScoringViewModel : BindableBase, IAllianceScoringViewModel, INotifyPropertyChanged
{
    #region Private Data Members

    private bool scoreIsEditable = false;

    private int autoPoints;
    private int foulPoints;
    private int adjustPoints;
    private bool accStatus;
    private bool hubRedNearMiniSccStatus;
    private bool hubBlueFarMiniSccStatus;
    private bool linkIoStatus;
    private bool hubUpperErrors;
    private bool hubLowerErrors;
    private bool hubErrorStatus;
    private string hubErrorStatusMessage;
    private HubCargoCounts hubCargoCounts;
    private IGameGenericController? gameController;
    private ILogger? logger;
    private AllianceType alliance = AllianceType.Blue;


    #endregion

    #region Command Members

    private DelegateCommand loadedCommand;
    private DelegateCommand upDownlostFocusCommand;

    #endregion

    #region Loaded Commands

    /// <summary>
    /// Command Interface to input values once the control is loaded
    /// </summary>
    public ICommand LoadedCommand { get => loadedCommand; }

    #endregion

    #region Public Properties

    /// <summary>
    /// True if score editor has been changed since the last commit; otherwise False.
    /// Score editor can change from the main screen or manual score editor
    /// </summary>
    public bool AllianceScoreEditedBeforeCommit { get; set; } = false;

    /// <summary>
    /// Score for robot one boolean to indicate if readonly; Has its own commit/cancel that calls scorecomplete
    /// </summary>
    public IRobotScoringViewModel RobotScoring1 { get; private set; }

    /// <summary>
    /// Score for robot two boolean to indicate if readonly; Has its own commit/cancel that calls scorecomplete
    /// </summary>
    public IRobotScoringViewModel RobotScoring2 { get; private set; }

    /// <summary>
    /// Score for robot three boolean to indicate if readonly; Has its own commit/cancel that calls scorecomplete
    /// </summary>
    public IRobotScoringViewModel RobotScoring3 { get; private set; }

    /// <summary>
    /// GoalScoring for around during auto match
    /// </summary>
    public IGoalScoringViewModel GoalScoring_Auto { get; private set; }

    /// <summary>
    /// GoalScoring for around during teleop match
    /// </summary>
    public IGoalScoringViewModel GoalScoring_Teleop { get; private set; }

    /// <summary>
    /// Enum indicating the Alliance color for the scoring items
    /// </summary>
    public AllianceType Alliance { get => alliance; set { logger.LogTrace("Alliance: {0}", value); SetProperty(ref alliance, value); } }

    public bool InReview { get; set; } = false;

    /// <summary>
    /// The getter always reports true whatever was set; the setter only updates the backing field
    /// and raises change notification.
    /// </summary>
    public bool HubAccOnline { get => true; set => SetProperty(ref accStatus, value); }

    public bool HubRedNearMiniSccOnline { get => true; set => SetProperty(ref hubRedNearMiniSccStatus, value); }

    public bool HubBlueFarMiniSccOnline { get => true; set => SetProperty(ref hubBlueFarMiniSccStatus, value); }

    public bool LinkIoStatus { get => true; set => SetProperty(ref linkIoStatus, value); }

    /// <summary>
    /// The getter always reports false whatever was set; the setter only updates the backing field
    /// and raises change notification.
    /// </summary>
    public bool HubUpperErrors { get => false; set => SetProperty(ref hubUpperErrors, value); }

    public bool HubLowerErrors { get => false; set => SetProperty(ref hubLowerErrors, value); }

    public bool HubErrorStatus { get => false; set => SetProperty(ref hubErrorStatus, value); }
    
    public string HubErrorStatusMessage
    {
        get=> hubErrorStatusMessage;
        set => SetProperty(ref hubErrorStatusMessage, value);
    }

    /// <summary>
    /// Indicates whether the Score is editable, regardless if it is internally changed or displayed from the UI
    /// </summary>
    public bool ScoreIsEditable { get => scoreIsEditable; set { logger.LogTrace("ScoreIsEditable: {0}", value); SetProperty(ref scoreIsEditable, value); } }

    private int cargoBonusLongThreshold;

    public int CargoBonusLongThreshold { get => cargoBonusLongThreshold; set => SetProperty(ref cargoBonusLongThreshold, value); }

    private int autoCargoThreshold;

    public int AutoCargoThreshold { get => autoCargoThreshold; set => SetProperty(ref autoCargoThreshold, value); }

    private int cargoBonusShortThreshold;

    public int CargoBonusShortThreshold { get => cargoBonusShortThreshold; set => SetProperty(ref cargoBonusShortThreshold, value); }

    private int cargoBonusThreshold;

    public int CargoBonusThreshold { get => cargoBonusThreshold; set => SetProperty(ref cargoBonusThreshold, value); }

    private int autoCargoCountTotal;

    public int AutoCargoCountTotal { get => autoCargoCountTotal; set => SetProperty(ref autoCargoCountTotal, value); }

    private int teleopCargoCountTotal;

    public int TeleopCargoCountTotal { get => teleopCargoCountTotal; set => SetProperty(ref teleopCargoCountTotal, value); }
    
    private int cargoCountTotal;

    public int CargoCountTotal { get => cargoCountTotal; set => SetProperty(ref cargoCountTotal, value); }

    private double cargoBonusPercent;

    public double CargoBonusPercent
    {
        get => cargoBonusPercent;
        set => SetProperty(ref cargoBonusPercent, value);
    }

    private bool showCargoBonusProgress;

    public bool ShowCargoBonusProgress
    {
        get => showCargoBonusProgress;
        set => SetProperty(ref showCargoBonusProgress, value);
    }

    /// <summary>
    /// Calculate Cargo counts 
    /// </summary>
    public void CalculateCargoCountTotals()
    {
        // Lower and upper totals are summed across the auto and teleop stages first, then the
        // per-stage totals are built from the same four values, so both views always add up to the
        // same CargoCountTotal.
        int autoLowerTotal = GoalScoring_Auto.Cargo_Lower;
        int telopLowerTotal = GoalScoring_Teleop.Cargo_Lower;
        CargoLowerTotal = autoLowerTotal + telopLowerTotal;

        int autoUpperTotal = GoalScoring_Auto.Cargo_Upper;
        int teleopUpperTotal = GoalScoring_Teleop.Cargo_Upper;
        CargoUpperTotal = autoUpperTotal + teleopUpperTotal;

        AutoCargoCountTotal = autoLowerTotal + autoUpperTotal;
        TeleopCargoCountTotal = telopLowerTotal + teleopUpperTotal;

        CargoCountTotal = AutoCargoCountTotal + TeleopCargoCountTotal;

        // The threshold must be chosen before the percent below is computed, since the percent
        // divides by it. Reaching the auto cargo goal switches the target to the short threshold.
        CargoBonusThreshold = AutoCargoAchieved ? CargoBonusShortThreshold : CargoBonusLongThreshold;

        // Percent of the bonus threshold reached, with zero cargo giving 0 without dividing.
        // Example: 12 cargo against a threshold of 20 gives 60; 25 cargo gives 125, as the value
        // is not capped at 100. If the threshold is 0 while cargo is nonzero, the double division
        // gives positive infinity rather than throwing.
        CargoBonusPercent = CargoCountTotal != 0 ? (Convert.ToDouble(CargoCountTotal) / Convert.ToDouble(CargoBonusThreshold)) * 100 : 0;
    }

    public HubCargoCounts HubCargoCounts
    {
        get => hubCargoCounts;
        set => SetProperty(ref hubCargoCounts, value);
    }

    /// <summary>
    /// AllowEdit has no setter, so it stays true for the life of the instance.
    /// </summary>
    private bool allowEdit = true;
    private int foulCount;
    private int techFoulCount;

    /// <summary>
    /// Indicates whether the score can allow user input for manual score editor
    /// </summary>
    public bool AllowEdit { get => allowEdit; }

    public int FoulCount { get => foulCount; set { logger.LogTrace("FoulCount: {0}", value); SetProperty(ref foulCount, value); } }

    public int TechFoulCount { get => techFoulCount; set { logger.LogTrace("TechFoulCount: {0}", value); SetProperty(ref techFoulCount, value); } }

    private int cargoLowerNear;

    public int CargoLowerNear
    {
        get => cargoLowerNear;
        set { logger.LogTrace("CargoLowerNear: {0}", value); SetProperty(ref cargoLowerNear, value); }
    }

    private bool cargoLowerNearStatus;

    public bool CargoLowerNearStatus
    {
        get => cargoLowerNearStatus;
        set { logger.LogTrace("CargoLowerNearStatus: {0}", value); SetProperty(ref cargoLowerNearStatus, value); }
    }

    private int cargoLowerFar;

    public int CargoLowerFar
    {
        get => cargoLowerFar;
        set { logger.LogTrace("CargoLowerFar: {0}", value); SetProperty(ref cargoLowerFar, value); }
    }

    private bool cargoLowerFarStatus;

    public bool CargoLowerFarStatus
    {
        get => cargoLowerFarStatus;
        set { logger.LogTrace("CargoLowerFarStatus: {0}", value); SetProperty(ref cargoLowerFarStatus, value); }
    }


    private int cargoLowerBlue;

    public int CargoLowerBlue
    {
        get => cargoLowerBlue;
        set { logger.LogTrace("CargoLowerBlue: {0}", value); SetProperty(ref cargoLowerBlue, value); }
    }

    private bool cargoLowerBlueStatus;

    public bool CargoLowerBlueStatus
    {
        get => cargoLowerBlueStatus;
        set { logger.LogTrace("CargoLowerBlueStatus: {0}", value); SetProperty(ref cargoLowerBlueStatus, value); }
    }

    private int cargoLowerRed;

    public int CargoLowerRed
    {
        get => cargoLowerRed;
        set { logger.LogTrace("CargoLowerRed: {0}", value); SetProperty(ref cargoLowerRed, value); }
    }

    private bool cargoLowerRedStatus;

    public bool CargoLowerRedStatus
    {
        get => cargoLowerRedStatus;
        set { logger.LogTrace("CargoLowerRedStatus: {0}", value); SetProperty(ref cargoLowerRedStatus, value); }
    }

    private int cargoLowerTotal;

    public int CargoLowerTotal
    {
        get => cargoLowerTotal;
        set { logger.LogTrace("CargoLowerTotal: {0}", value); SetProperty(ref cargoLowerTotal, value); }
    }


    private int cargoUpperNear;

    public int CargoUpperNear
    {
        get => cargoUpperNear;
        set { logger.LogTrace("CargoUpperNear: {0}", value); SetProperty(ref cargoUpperNear, value); }
    }

    private int cargoUpperFar;

    public int CargoUpperFar
    {
        get => cargoUpperFar;
        set { logger.LogTrace("CargoUpperFar: {0}", value); SetProperty(ref cargoUpperFar, value); }
    }

    private int cargoUpperBlue;

    public int CargoUpperBlue
    {
        get => cargoUpperBlue;
        set { logger.LogTrace("CargoUpperBlue: {0}", value); SetProperty(ref cargoUpperBlue, value); }
    }

    private int cargoUpperRed;

    public int CargoUpperRed
    {
        get => cargoUpperRed;
        set { logger.LogTrace("CargoUpperRed: {0}", value); SetProperty(ref cargoUpperRed, value); }
    }

    private int cargoUpperTotal;

    public int CargoUpperTotal
    {
        get => cargoUpperTotal;
        set { logger.LogTrace("CargoUpperTotal: {0}", value); SetProperty(ref cargoUpperTotal, value); }
    }

    /// <summary>
    /// Total score of autonomous phase
    /// </summary>
    public int AutoPoints { get => autoPoints; set { logger.LogTrace("AutoPoints: {0}", value); SetProperty(ref autoPoints, value); } }

    private int _autoTaxiPoints;

    public int AutoTaxiPoints
    {
        get => _autoTaxiPoints;
        set { logger.LogTrace("AutoTaxiPoints: {0}", value); SetProperty(ref _autoTaxiPoints, value); }
    }

    private int _autoCargoPoints;

    public int AutoCargoPoints
    {
        get => _autoCargoPoints;
        set { logger.LogTrace("AutoCargoPoints: {0}", value); SetProperty(ref _autoCargoPoints, value); }
    }

    private int teleopPoints;

    public int TeleopPoints
    {
        get => teleopPoints;
        set { logger.LogTrace("TeleopPoints: {0}", value); SetProperty(ref teleopPoints, value); }
    }

    private int _teleopCargoPoints;

    public int TeleopCargoPoints
    {
        get => _teleopCargoPoints;
        set { logger.LogTrace("TeleopCargoPoints: {0}", value); SetProperty(ref _teleopCargoPoints, value); }
    }

    private int _teleopHangarPoints;

    public int TeleopHangarPoints
    {
        get => _teleopHangarPoints;
        set { logger.LogTrace("TeleopHangarPoints: {0}", value); SetProperty(ref _teleopHangarPoints, value); }
    }

    private bool autoCargoAchieved;

    public bool AutoCargoAchieved
    {
        get => autoCargoAchieved;
        set { logger.LogTrace("AutoCargoAchieved: {0}", value); SetProperty(ref autoCargoAchieved, value); }
    }

    private string autoCargoAchievedMessage;

    public string AutoCargoAchievedMessage
    {
        get
        {
            // This text is computed from AutoCargoAchieved on each read, and no change
            // notification is raised for it here, so bindings refresh only when something else
            // prompts them to.
            if (AutoCargoAchieved)
                return "Auto Cargo Achieved!";
            else
                return "";
        }
    }

    private bool _cargoBonusRankingPointAchieved;

    public bool CargoBonusRankingPointAchieved
    {
        get => _cargoBonusRankingPointAchieved;
        set { logger.LogTrace("CargoBonusRankingPointAchieved: {0}", value); SetProperty(ref _cargoBonusRankingPointAchieved, value); }
    }

    private bool _hangarBonusRankingPointAchieved;

    public bool HangarBonusRankingPointAchieved
    {
        get => _hangarBonusRankingPointAchieved;
        set { logger.LogTrace("HangarBonusRankingPointAchieved: {0}", value); SetProperty(ref _hangarBonusRankingPointAchieved, value); }
    }


    /// <summary>
    /// Points gotten from fouls
    /// </summary>
    public int FoulPoints { get => foulPoints; set { logger.LogTrace("FoulPoints: {0}", value); SetProperty(ref foulPoints, value); } }

    /// <summary>
    /// Any adjustment points
    /// </summary>
    public int AdjustPoints { get => adjustPoints; set { logger.LogTrace("AdjustPoints: {0}", value); SetProperty(ref adjustPoints, value); } }

    /// <summary>
    /// Reset method to reset the values of controls to the default settings during the manual score editor
    /// </summary>
    public void Reset()
    {
        // Reset clears points, child view models and per-goal cargo counts, but leaves the
        // thresholds, bonus percent, ranking point flags and Alliance as they were.
        AdjustPoints = 0;
        FoulCount = 0;
        TechFoulCount = 0;
        AutoPoints = 0;
        AutoCargoPoints = 0;
        AutoTaxiPoints = 0;
        TeleopPoints = 0;
        TeleopCargoPoints = 0;
        TeleopHangarPoints = 0;

        RobotScoring1.Reset();
        RobotScoring2.Reset();
        RobotScoring3.Reset();
        GoalScoring_Auto.Reset();
        GoalScoring_Teleop.Reset();
        // HubCargoCounts is created in both constructors, so it is never null here unless it was
        // later set to null.
        HubCargoCounts.Reset();

        AutoCargoCountTotal = 0;
        TeleopCargoCountTotal = 0;

        CargoLowerNear = 0;
        CargoLowerFar = 0;
        CargoLowerBlue = 0;
        CargoLowerRed = 0;
        CargoLowerTotal = 0;

        CargoUpperNear = 0;
        CargoUpperFar = 0;
        CargoUpperBlue = 0;
        CargoUpperRed = 0;
        CargoUpperTotal = 0;

        // Cleared last so that the resets above do not leave the score marked as edited.
        AllianceScoreEditedBeforeCommit = false;
    }

    #endregion


    /// <summary>
    /// Constructor
    /// </summary>
    public AllianceScoringViewModel()
    {
        // The parameterless constructor leaves the logger and game controller unset, so members
        // that log or notify the controller need the other constructor.
        upDownlostFocusCommand = new DelegateCommand(OnUpDownLostFocusCommand);
        loadedCommand = new( OnLoadedCommand);

        GoalScoring_Auto = new GoalScoringViewModel(this, GoalStageType.Auto);
        // Subscribing here is what forwards every goal change up through this view model to the
        // screen.
        GoalScoring_Auto.PropertyChanged += GoalScoring_PropertyChanged;

        GoalScoring_Teleop = new GoalScoringViewModel(this, GoalStageType.Teleop);
        GoalScoring_Teleop.PropertyChanged += GoalScoring_PropertyChanged;

        // Alliance still holds its field default of Blue while the constructor runs, so this
        // always picks StationType.Station1 here. Setting Alliance later does not reassign the robot
        // stations.
        RobotScoring1 = new RobotScoringViewModel(this, Alliance == AllianceType.Blue ? StationType.Station1 : StationType.Station3);
        RobotScoring1.PropertyChanged += RobotScoring_PropertyChanged;

        RobotScoring2 = new RobotScoringViewModel(this, StationType.Station2);
        RobotScoring2.PropertyChanged += RobotScoring_PropertyChanged;

        // As with RobotScoring1, Alliance is still Blue at this point, so this always picks
        // StationType.Station3.
        RobotScoring3 = new RobotScoringViewModel(this, Alliance == AllianceType.Blue ? StationType.Station3 : StationType.Station1);
        RobotScoring3.PropertyChanged += RobotScoring_PropertyChanged;

        HubCargoCounts = new HubCargoCounts();

    }

    /// <summary>
    /// This constructor repeats the child setup of the parameterless one; both must stay in step so
    /// every child gets its property change handler.
    /// </summary>
    public AllianceScoringViewModel(IGameGenericController gameControllerParam, ILogger<AllianceScoringViewModel> loggerParam)
    {
        logger = loggerParam;
        gameController = gameControllerParam;

        upDownlostFocusCommand = new DelegateCommand(OnUpDownLostFocusCommand);
        loadedCommand = new(OnLoadedCommand);

        GoalScoring_Auto = new GoalScoringViewModel(this, GoalStageType.Auto);
        GoalScoring_Auto.PropertyChanged += GoalScoring_PropertyChanged;

        GoalScoring_Teleop = new GoalScoringViewModel(this, GoalStageType.Teleop);
        GoalScoring_Teleop.PropertyChanged += GoalScoring_PropertyChanged;

        // Alliance still holds its field default of Blue while the constructor runs, so this
        // always picks StationType.Station1 here. Setting Alliance later does not reassign the robot
        // stations.
        RobotScoring1 = new RobotScoringViewModel(this, Alliance == AllianceType.Blue ? StationType.Station1 : StationType.Station3);
        RobotScoring1.PropertyChanged += RobotScoring_PropertyChanged;

        RobotScoring2 = new RobotScoringViewModel(this, StationType.Station2);
        RobotScoring2.PropertyChanged += RobotScoring_PropertyChanged;

        // As with RobotScoring1, Alliance is still Blue at this point, so this always picks
        // StationType.Station3.
        RobotScoring3 = new RobotScoringViewModel(this, Alliance == AllianceType.Blue ? StationType.Station3 : StationType.Station1);
        RobotScoring3.PropertyChanged += RobotScoring_PropertyChanged;

        HubCargoCounts = new HubCargoCounts();
    }

    #region Loaded Methods
    private void OnLoadedCommand()
    {
        // Only Red and Blue notify the controller; any other alliance value loads silently.
        switch (Alliance)
        {
            case AllianceType.Red:
                gameController.OnRedScoringViewModelLoaded();
                break;
            case AllianceType.Blue:
                gameController.OnBlueScoringViewModelLoaded();
                break;
        }
    }
    #endregion Loaded Methods




    #region Event Methods

    /// <summary>
    /// Command Interface that is called when the Up or Down control experiences a lost focus event.  Used for updating values during the manual score editor
    /// </summary>
    public ICommand UpDownLostFocusCommand { get => upDownlostFocusCommand; }

    /// <summary>
    /// Method to update values in the manual score editor
    /// </summary>
    private void OnUpDownLostFocusCommand()
    {
        // Any lost focus on an up/down control marks the score as edited, even when the value did
        // not actually change.
        AllianceScoreEditedBeforeCommit = true;
    }

    /// <summary>
    /// Score property changed events to propogate the property changes through the chain of child objects
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RobotScoring_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        IRobotScoringViewModel robotScoring = (IRobotScoringViewModel)sender;

        // Child changes are raised under a composite name such as "Station.Property", so bindings
        // can tell the three robots apart even though they share property names.
        string updatedProperty = $"{robotScoring.Station}.{e.PropertyName}";

        // Raised on this object so a single subscription here sees changes from all three robots.
        RaisePropertyChanged(updatedProperty);
    }

    /// <summary>
    /// Goal correct scoring Property Change Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GoalScoring_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        IGoalScoringViewModel goalScoring = (IGoalScoringViewModel)sender;

        // The goal stage type prefixes the name, so auto and teleop changes to the same cargo
        // property arrive as distinct notifications.
        string updatedProperty = $"{goalScoring.Type}.{e.PropertyName}";

        RaisePropertyChanged(updatedProperty);
    }

    #endregion Event Methods
}
