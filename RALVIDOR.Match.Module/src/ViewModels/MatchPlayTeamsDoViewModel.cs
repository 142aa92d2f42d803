/*
 * Runs a modal form where the operator edits the team numbers for three blue and three red
 * stations before the match network is prepared. Every team-number setter revalidates the whole
 * form, republishes its errors, re-queries whether the configure command may run, and recomputes
 * that box's autocomplete behaviour. Configuring copies the six numbers into the controller's
 * match play view model, checks each one, may move the match state back to a prestart state
 * depending on PrepareNetworkType, then prepares the network and closes the modal. Cancel unlocks
 * the controller and closes, and reset reloads the fields from the controller. Closing disposes
 * the injected lifetime scope, so the instance is finished after either path.
 */
using Autofac;
using FluentValidation.Results;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Match.Module.Validators;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Regions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Syncfusion.Windows.Controls.Input;

namespace RALVIDOR.Match.Module.ViewModels
{
  /// <summary>
  /// Relies on the base class for SetProperty, HasErrors, ClearAllErrors and SetError; HasErrors is
  /// what gates the configure command.
  /// </summary>
  public class MatchPlayTeamsDoViewModel : ValidateBindableBase
  {
    private ILogger logger;
    private IRegionManager regionManager;
    /// <summary>
    /// Not used for resolving anything here; it is only disposed when the window closes.
    /// </summary>
    private ILifetimeScope scope;

    /// <summary>
    /// One validator per form; it validates this whole view model, not a single field.
    /// </summary>
    private MatchPlayTeamsDoValidator validator;

    /// <summary>
    /// Held as DelegateCommand rather than ICommand so ValidateTeamNumbers can call
    /// RaiseCanExecuteChanged on it.
    /// </summary>
    private DelegateCommand onConfigureNetworkCommand;


    #region Properties Block

    /// <summary>
    /// Read only when configuring: it selects which state transitions apply and is passed on to
    /// PrepareNetworkImp.
    /// </summary>
    public PrepareNetworkType PrepareNetworkType { get; set; }
    public IMatchController MatchController { get; private set; }

    #endregion //Properties Block

    #region Constructor Block

    public MatchPlayTeamsDoViewModel(ILifetimeScope scopeParam,
                                  IMatchController matchControllerParam,
                                  IRegionManager regionManagerParam,
                                  ILogger<MatchPlayTeamsDoViewModel> loggerParam)
    {
      logger = loggerParam;
      regionManager = regionManagerParam;
      MatchController = matchControllerParam;
      scope = scopeParam;

      validator = new MatchPlayTeamsDoValidator();

      // canConfigureNetwork is re-queried only when ValidateTeamNumbers raises the change, which
      // happens after any team-number setter actually changes a value.
      onConfigureNetworkCommand = new DelegateCommand(onConfigureNetwork, canConfigureNetwork);
      OnCancel = new DelegateCommand(onCancel);
      OnResetTeams = new DelegateCommand(onResetTeams);
    }

    #endregion //Constructor Block

    #region Get/Set Block

    /// <summary>
    /// Read through the controller on every get, and nothing here raises a change notification for
    /// it.
    /// </summary>
    public string MatchDescription { get { return MatchController.MatchPlayViewModel.MatchDescription; } }

    public ICommand OnConfigureNetwork
    {
      get { return onConfigureNetworkCommand; }
    }

    public ICommand OnCancel { get; private set; }

    public ICommand OnResetTeams { get; private set; }

    /// <summary>
    /// The order is deliberate: stations are reset, then written, then checked, then the state is
    /// adjusted, then the network is prepared, and closing comes last because it disposes the
    /// scope.
    /// </summary>
    public void onConfigureNetwork()
    {
      // Runs before the six assignments so that nothing it does to the stations can overwrite the
      // numbers written next.
      MatchController.MatchPlayViewModel.ResetStations();
      MatchController.MatchPlayViewModel.BlueStation1.TeamNumber = BlueStation1TeamNumber;
      MatchController.MatchPlayViewModel.BlueStation2.TeamNumber = BlueStation2TeamNumber;
      MatchController.MatchPlayViewModel.BlueStation3.TeamNumber = BlueStation3TeamNumber;
      MatchController.MatchPlayViewModel.RedStation1.TeamNumber = RedStation1TeamNumber;
      MatchController.MatchPlayViewModel.RedStation2.TeamNumber = RedStation2TeamNumber;
      MatchController.MatchPlayViewModel.RedStation3.TeamNumber = RedStation3TeamNumber;

      // Each check reads the number back from the station object, so it sees exactly the value
      // just assigned, including null for an empty box.
      MatchController.CheckTeamNumber(AllianceType.Blue, StationType.Station1, MatchController.MatchPlayViewModel.BlueStation1.TeamNumber);
      MatchController.CheckTeamNumber(AllianceType.Blue, StationType.Station2, MatchController.MatchPlayViewModel.BlueStation2.TeamNumber);
      MatchController.CheckTeamNumber(AllianceType.Blue, StationType.Station3, MatchController.MatchPlayViewModel.BlueStation3.TeamNumber);
      MatchController.CheckTeamNumber(AllianceType.Red, StationType.Station1, MatchController.MatchPlayViewModel.RedStation1.TeamNumber);
      MatchController.CheckTeamNumber(AllianceType.Red, StationType.Station2, MatchController.MatchPlayViewModel.RedStation2.TeamNumber);
      MatchController.CheckTeamNumber(AllianceType.Red, StationType.Station3, MatchController.MatchPlayViewModel.RedStation3.TeamNumber);

      // For Initial, only WaitingForPrestart and its timeout move to a prestart state. Any other
      // state is left as is, and the network is still prepared.
      if (PrepareNetworkType == PrepareNetworkType.Initial)
      {
        if (MatchController.MatchState == MatchStateType.WaitingForPrestart)
        {
          MatchController.MatchState = MatchStateType.Prestarting;
        }
        else if (MatchController.MatchState == MatchStateType.WaitingForPrestartTO)
        {
          MatchController.MatchState = MatchStateType.PrestartingTO;
        }
      }
      else if (PrepareNetworkType == PrepareNetworkType.ResetWithTeamChanges)
      {
        // For a team change, the four preview states fall back to Prestarting and the two timeout
        // states to PrestartingTO. Other states pass through unchanged.
        if (MatchController.MatchState == MatchStateType.WaitingForMatchPreview ||
          MatchController.MatchState == MatchStateType.WaitingForSetAudience ||
          MatchController.MatchState == MatchStateType.WaitingForMatchReady ||
          MatchController.MatchState == MatchStateType.WaitingForMatchStart
          )
        {
          MatchController.MatchState = MatchStateType.Prestarting;
        }
        else if (MatchController.MatchState == MatchStateType.WaitingForMatchPreviewTO ||
          MatchController.MatchState == MatchStateType.WaitingForSetAudienceTO)
        {
          MatchController.MatchState = MatchStateType.PrestartingTO;
        }
      }

      // Called after the state change so the preparation runs against the updated MatchState.
      MatchController.PrepareNetworkImp(PrepareNetworkType);

      // Must stay last; after it the scope is disposed and the form is gone.
      onCloseWindow();
    }

    private bool canConfigureNetwork()
    {
      // True only while the last ValidateTeamNumbers run left no errors in the base class.
      return !HasErrors;
    }

    /// <summary>
    /// Leaves the stations on the controller untouched; it only passes false to LockMatchController
    /// and closes.
    /// </summary>
    public void onCancel()
    {
      MatchController.LockMatchController(false);

      onCloseWindow();
    }

    /// <summary>
    /// Each assignment goes through its setter, so each changed value revalidates the form and
    /// recomputes that box's suggestions; a value equal to the current field is skipped by
    /// SetProperty and triggers nothing.
    /// </summary>
    public void onResetTeams()
    {
      BlueStation1TeamNumber = MatchController.MatchPlayViewModel.BlueStation1.TeamNumber;
      BlueStation2TeamNumber = MatchController.MatchPlayViewModel.BlueStation2.TeamNumber;
      BlueStation3TeamNumber = MatchController.MatchPlayViewModel.BlueStation3.TeamNumber;
      RedStation1TeamNumber = MatchController.MatchPlayViewModel.RedStation1.TeamNumber;
      RedStation2TeamNumber = MatchController.MatchPlayViewModel.RedStation2.TeamNumber;
      RedStation3TeamNumber = MatchController.MatchPlayViewModel.RedStation3.TeamNumber;
    }

    #endregion // Get/Set Block

    #region Methods

    /// <summary>
    /// Removes every active view from "MainModalRegion", clears ShowModal on the shell, then
    /// disposes the scope. The cast throws InvalidCastException if the main window does not
    /// implement IShellView.
    /// </summary>
    private void onCloseWindow()
    {
      IRegion targetModalRegion = regionManager.Regions["MainModalRegion"];

      foreach (var view in regionManager.Regions["MainModalRegion"].ActiveViews)
      {
        targetModalRegion.Remove(view);
      }

      ((IShellView)Application.Current.MainWindow).ShowModal = false;

      // Disposing the Autofac scope also disposes the disposable components it created, so this
      // view model must not be used afterwards.
      scope.Dispose();
    }
    #endregion // Methods

    #region Manual Blue Alliance Teams Block

    private int? blueStation1TeamNumber;
    /// <summary>
    /// Base test numbers run from 1 to 6 across the six stations; GetTestTeamNumberString adds the
    /// group offset when displaying them.
    /// </summary>
    private int blueStation1TestTeamNumber = 1;
    public int? BlueStation1TeamNumber
    {
      get { return blueStation1TeamNumber; }
      set
      {
        // SetProperty returns true only when the value differs, so validation and suggestion
        // updates run once per real change.
        if (SetProperty(ref blueStation1TeamNumber, value))
        {
          // Validation covers the whole object, so errors on the other five stations are
          // recomputed as well as this one.
          ValidateTeamNumbers();
          
          // Both outputs are pushed to bindable properties, so the box's suggestion mode and focus
          // behaviour follow the entered value.
          BlueStation1SuggestionMode = UpdateSuggestions(blueStation1TeamNumber, out var showSuggestionsOnFocus);
          BlueStation1ShowSuggestionsOnFocus = showSuggestionsOnFocus;
        }
      }
    }
    /// <summary>
    /// Display text only; for example, with group 21_26 this returns "Test 21".
    /// </summary>
    public string BlueStation1TestTeamNumber
    {
      get { return GetTestTeamNumberString(blueStation1TestTeamNumber); }
    }

    private SuggestionMode blueStation1SuggestionMode;
    public SuggestionMode BlueStation1SuggestionMode
    {
      get { return blueStation1SuggestionMode; }
      set { SetProperty(ref blueStation1SuggestionMode, value); }
    }

    /// <summary>
    /// Starts true so an empty box offers suggestions on focus until a number is entered.
    /// </summary>
    private bool blueStation1ShowSuggestionsOnFocus = true;
    public bool BlueStation1ShowSuggestionsOnFocus
    {
      get { return blueStation1ShowSuggestionsOnFocus; }
      set { SetProperty(ref blueStation1ShowSuggestionsOnFocus, value); }
    }

    private int? blueStation2TeamNumber;
    private int blueStation2TestTeamNumber = 2;
    public int? BlueStation2TeamNumber
    {
      get { return blueStation2TeamNumber; }
      set
      {
        if (SetProperty(ref blueStation2TeamNumber, value))
        {
          ValidateTeamNumbers();

          BlueStation2SuggestionMode = UpdateSuggestions(blueStation2TeamNumber, out var showSuggestionsOnFocus);
          BlueStation2ShowSuggestionsOnFocus = showSuggestionsOnFocus;
        }
      }
    }
    public string BlueStation2TestTeamNumber
    {
      get { return GetTestTeamNumberString(blueStation2TestTeamNumber); }
    }

    private SuggestionMode blueStation2SuggestionMode;
    public SuggestionMode BlueStation2SuggestionMode
    {
      get { return blueStation2SuggestionMode; }
      set { SetProperty(ref blueStation2SuggestionMode, value); }
    }

    private bool blueStation2ShowSuggestionsOnFocus = true;
    public bool BlueStation2ShowSuggestionsOnFocus
    {
      get { return blueStation2ShowSuggestionsOnFocus; }
      set { SetProperty(ref blueStation2ShowSuggestionsOnFocus, value); }
    }

    private int? blueStation3TeamNumber;
    private int blueStation3TestTeamNumber = 3;
    public int? BlueStation3TeamNumber
    {
      get { return blueStation3TeamNumber; }
      set
      {
        if (SetProperty(ref blueStation3TeamNumber, value))
        {
          ValidateTeamNumbers();

          BlueStation3SuggestionMode = UpdateSuggestions(blueStation3TeamNumber, out var showSuggestionsOnFocus);
          BlueStation3ShowSuggestionsOnFocus = showSuggestionsOnFocus;
        }
      }
    }
    public string BlueStation3TestTeamNumber
    {
      get { return GetTestTeamNumberString(blueStation3TestTeamNumber); }
    }

    private SuggestionMode blueStation3SuggestionMode;
    public SuggestionMode BlueStation3SuggestionMode
    {
      get { return blueStation3SuggestionMode; }
      set { SetProperty(ref blueStation3SuggestionMode, value); }
    }

    private bool blueStation3ShowSuggestionsOnFocus = true;
    public bool BlueStation3ShowSuggestionsOnFocus
    {
      get { return blueStation3ShowSuggestionsOnFocus; }
      set { SetProperty(ref blueStation3ShowSuggestionsOnFocus, value); }
    }

    /// <summary>
    /// Returned as the live list, so the view binds to the same instance that the fill method
    /// appends to.
    /// </summary>
    private List<string> validBlueSelections = new List<string>();
    public List<string> ValidBlueSelections
    {
      get { return validBlueSelections; }
    }

    /// <summary>
    /// Appends without clearing, so calling it twice lists every team twice; a null list throws
    /// when enumerated.
    /// </summary>
    public void FillValidBlueSelections(List<int> teamsParam)
    {
      foreach (var team in teamsParam)
      {
        validBlueSelections.Add(team.ToString());
      }
    }

    #endregion //Blue Alliance Teams Block

    #region Manual Red Alliance Teams Block

    private int? redStation1TeamNumber;
    /// <summary>
    /// Red stations continue the base test numbers from 4 to 6 after the three blue ones.
    /// </summary>
    private int redStation1TestTeamNumber = 4;
    public int? RedStation1TeamNumber
    {
      get { return redStation1TeamNumber; }
      set
      {
        // Same pattern as the blue setters: revalidate everything, then recompute this box's
        // suggestion mode and focus flag.
        if (SetProperty(ref redStation1TeamNumber, value))
        {
          ValidateTeamNumbers();
          
          RedStation1SuggestionMode = UpdateSuggestions(redStation1TeamNumber, out var showSuggestionsOnFocus);
          RedStation1ShowSuggestionsOnFocus = showSuggestionsOnFocus;
        }
      }
    }
    public string RedStation1TestTeamNumber
    {
      get { return GetTestTeamNumberString(redStation1TestTeamNumber); }
    }

    private SuggestionMode redStation1SuggestionMode;
    public SuggestionMode RedStation1SuggestionMode
    {
      get { return redStation1SuggestionMode; }
      set { SetProperty(ref redStation1SuggestionMode, value); }
    }

    private bool redStation1ShowSuggestionsOnFocus = true;
    public bool RedStation1ShowSuggestionsOnFocus
    {
      get { return redStation1ShowSuggestionsOnFocus; }
      set { SetProperty(ref redStation1ShowSuggestionsOnFocus, value); }
    }

    private int? redStation2TeamNumber;
    private int redStation2TestTeamNumber = 5;
    public int? RedStation2TeamNumber
    {
      get { return redStation2TeamNumber; }
      set
      {
        if (SetProperty(ref redStation2TeamNumber, value))
        {
          ValidateTeamNumbers();
          
          RedStation2SuggestionMode = UpdateSuggestions(redStation2TeamNumber, out var showSuggestionsOnFocus);
          RedStation2ShowSuggestionsOnFocus = showSuggestionsOnFocus;
        }
      }
    }
    /// <summary>
    /// For example, with group 41_46 this shows "Test 45".
    /// </summary>
    public string RedStation2TestTeamNumber
    {
      get { return GetTestTeamNumberString(redStation2TestTeamNumber); }
    }

    private SuggestionMode redStation2SuggestionMode;
    public SuggestionMode RedStation2SuggestionMode
    {
      get { return redStation2SuggestionMode; }
      set { SetProperty(ref redStation2SuggestionMode, value); }
    }

    private bool redStation2ShowSuggestionsOnFocus = true;
    public bool RedStation2ShowSuggestionsOnFocus
    {
      get { return redStation2ShowSuggestionsOnFocus; }
      set { SetProperty(ref redStation2ShowSuggestionsOnFocus, value); }
    }

    private int? redStation3TeamNumber;
    private int redStation3TestTeamNumber = 6;
    public int? RedStation3TeamNumber
    {
      get { return redStation3TeamNumber; }
      set
      {
        if (SetProperty(ref redStation3TeamNumber, value))
        {
          ValidateTeamNumbers();
          
          RedStation3SuggestionMode = UpdateSuggestions(redStation3TeamNumber, out var showSuggestionsOnFocus);
          RedStation3ShowSuggestionsOnFocus = showSuggestionsOnFocus;
        }
      }
    }
    public string RedStation3TestTeamNumber
    {
      get { return GetTestTeamNumberString(redStation3TestTeamNumber); }
    }

    private SuggestionMode redStation3SuggestionMode;
    public SuggestionMode RedStation3SuggestionMode
    {
      get { return redStation3SuggestionMode; }
      set { SetProperty(ref redStation3SuggestionMode, value); }
    }

    private bool redStation3ShowSuggestionsOnFocus = true;
    public bool RedStation3ShowSuggestionsOnFocus
    {
      get { return redStation3ShowSuggestionsOnFocus; }
      set { SetProperty(ref redStation3ShowSuggestionsOnFocus, value); }
    }

    /// <summary>
    /// Same as the blue list: the live instance is exposed and only ever appended to.
    /// </summary>
    private List<string> validRedSelections = new List<string>();
    public List<string> ValidRedSelections
    {
      get { return validRedSelections; }
    }

    /// <summary>
    /// One mode shared by all six boxes, starting at SuggestAppend.
    /// </summary>
    private AutoCompleteMode autoCompleteMode = AutoCompleteMode.SuggestAppend;
    public AutoCompleteMode AutoCompleteMode
    {
      get { return autoCompleteMode; }
      set { SetProperty(ref autoCompleteMode, value); }
    }

    /// <summary>
    /// Like the blue fill, it converts each int with ToString and appends without clearing.
    /// </summary>
    public void FillValidRedSelections(List<int> teamsParam)
    {
      foreach (var team in teamsParam)
      {
        validRedSelections.Add(team.ToString());
      }
    }

    #endregion //Red Alliance Teams Block

    #region SuggestionMode Block

    /// <summary>
    /// Picks the suggestion mode from the match mode, the tournament level and whether the box is
    /// empty, and reports through focusParam whether to suggest on focus. Every path assigns
    /// focusParam before returning.
    /// </summary>
    private SuggestionMode UpdateSuggestions(int? teamNumberParam, out bool focusParam)
    {
      // Checked first, so a test match follows the empty-box rule even at playoff level.
      if (MatchController.MatchMode == MatchModeType.Test)
      {
        // For example, an empty box gives StartsWith with focus true, and 254 gives
        // StartsWithCaseSensitive with focus false.
        if (teamNumberParam == null)
        {
          focusParam = true;
          return SuggestionMode.StartsWith;
        }
        else
        {
          focusParam = false;
          return SuggestionMode.StartsWithCaseSensitive;
        }
      }

      // Outside test mode a playoff always gets StartsWith with focus false, whether or not a
      // number is present.
      if (MatchController.CurrentLevel == TournamentLevel.Playoff)
      {
        focusParam = false;
        return SuggestionMode.StartsWith;
      }

      // Every remaining case, a non-test match below playoff level, uses the same empty-box rule
      // as test mode.
      if (teamNumberParam == null)
      {
        focusParam = true;
        return SuggestionMode.StartsWith;
      }
      else
      {
        focusParam = false;
        return SuggestionMode.StartsWithCaseSensitive;
      }
    }

    #endregion //SuggestionMode Block

    #region Validation Block

    /// <summary>
    /// Clears everything first so errors from earlier values do not linger, then records one
    /// SetError call per failure, so a property may receive several messages.
    /// </summary>
    private void ValidateTeamNumbers()
    {
      ClearAllErrors();
      ValidationResult? result = validator.Validate(this);
      if (!result.IsValid)
      {
        foreach (ValidationFailure? error in result.Errors)
        {
          SetError(error.PropertyName, error.ErrorMessage);
        }
      }

      // Raised on every run, valid or not, so the configure button tracks HasErrors right after
      // each edit.
      onConfigureNetworkCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Adds 10, 20, 30, 40 or 50 according to the controller's test robot group; any other group
    /// keeps the base number. For example, base 4 with group 31_36 gives "Test 34".
    /// </summary>
    private string GetTestTeamNumberString(int testTeamParam)
    {
      switch (MatchController.TestRobotsGroup)
      {
        case TestRobotsGroupType.TestRobotsGroup11_16:
          testTeamParam += 10;
          break;
        case TestRobotsGroupType.TestRobotsGroup21_26:
          testTeamParam += 20;
          break;
        case TestRobotsGroupType.TestRobotsGroup31_36:
          testTeamParam += 30;
          break;
        case TestRobotsGroupType.TestRobotsGroup41_46:
          testTeamParam += 40;
          break;
        case TestRobotsGroupType.TestRobotsGroup51_56:
          testTeamParam += 50;
          break;
        default:
          break;
      }

      return $"Test {testTeamParam}"; ;
    }

    #endregion //Validation Block
  }
}
