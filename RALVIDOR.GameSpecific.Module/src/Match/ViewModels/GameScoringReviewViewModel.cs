/*
 * Backs a match-edit review screen. It shows team numbers and alliance totals, inherits the card
 * and DQ fields, and keeps a running text of everything changed since editing began.
 * OnLoadedCommand records the totals before edit and sets loadComplete; until then, setters build
 * no difference text. Card and DQ edits rebuild one part of the text by comparing CurrentCardsDq
 * with OriginalCardsDqState. Total edits rebuild the other part from the game controller's
 * ScoreDifferences, and both parts are joined into DifferencesInEdit. Saving needs a writable view
 * and a long enough comment, and asks for confirmation when the edit changes which alliance leads.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;

using Microsoft.Extensions.Logging;

using Prism.Commands;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class GameScoringReviewViewModel : CardsDqViewModel
    {
        /// <summary>
        /// Alliance totals, whose setters also refresh the score part of the difference text.
        /// </summary>
        private int matchNumber, blueTotalPoints, redTotalPoints; // base text block
        private int teamNumberBlue1, teamNumberBlue2, teamNumberBlue3, teamNumberRed1, teamNumberRed2, teamNumberRed3; // base text block
        /// <summary>
        /// Snapshot taken in OnLoadedCommand, used only by HaveEditsChangedOutcome.
        /// </summary>
        private int blueTotalPointsBeforeEdit, redTotalPointsBeforeEdit; // for edit detection
        private bool stations1and3Enabled;
        private bool isReadOnly; // for edit detect and determine if there is a reason why the edit can't be saved
        /// <summary>
        /// Setting Scores also caches the newest record, whose timestamp fills
        /// LastModifiedTimestamp.
        /// </summary>
        private List<ScoreRecordGeneric<MatchScore>> scores;
        private ScoreRecordGeneric<MatchScore> mostRecentScoreRecord;
        private bool editsMade;
        private string commentLengthRequirementTip;
        private bool commentMeetsLengthRequirement;
        private Brush commentLengthRequirementTipColor;
        private CardsDqViewModel originalCardsDqState;
        /// <summary>
        /// Keeps the setters from building difference text while the view is still being filled.
        /// </summary>
        private bool loadComplete = false;
        private string commentOnEdit = string.Empty;
        private DateTime lastModifiedTimestamp = DateTime.Now;
        private string differencesInEdit = string.Empty;
        /// <summary>
        /// Shared by CanSave, the CommentOnEdit check and the tip text from OnOpen.
        /// </summary>
        private int commentMinimumLength = 15;

        /// <summary>
        /// These two parts are kept apart so a card edit and a score edit can each replace only
        /// their own part before the two are joined again.
        /// </summary>
        string cardDqChanges = string.Empty;
        string matchScoreChanges = string.Empty;

        private DelegateCommand saveCommand;
        private DelegateCommand cancelCommand;
        private DelegateCommand dqChangedCommand;

        private IMatchReviewController controller;
        private Prism.Regions.IRegionManager regionManager;
        private readonly IMessageBoxService messageBox;
        private readonly ILogger logger;

        public GameScoringReviewViewModel(IMatchReviewController controllerParam, Prism.Regions.IRegionManager regionManagerParam, IMessageBoxService messageBoxParam, ILogger<GameScoringReviewViewModel> loggerParam)
        {
            messageBox = messageBoxParam;
            logger = loggerParam;
            controller = controllerParam;
            regionManager = regionManagerParam;
            // CanSave is the can-execute predicate, so the save button's enabled state depends on
            // RaiseCanExecuteChanged being called when the comment changes.
            saveCommand = new DelegateCommand(OnSaveCommand, CanSave);
            cancelCommand = new DelegateCommand(OnCancelCommand);
            loadedCommand = new DelegateCommand(OnLoadedCommand);
        }

        private DelegateCommand loadedCommand;
        public ICommand LoadedCommand { get => loadedCommand; }

        /// <summary>
        /// Tells the controller this view is loaded before taking the baseline totals, so the
        /// baseline holds whatever totals are set by then.
        /// </summary>
        private void OnLoadedCommand()
        {
            controller.GameController.OnScoringViewModelLoaded();
            blueTotalPointsBeforeEdit = BlueTotalPoints;
            redTotalPointsBeforeEdit = RedTotalPoints;
            // Set last so setter calls made before this point build no difference text.
            loadComplete = true;
        }


        /// <summary>
        /// Resets state for a new edit. The empty string becomes "No Changes Made" with EditsMade
        /// false in the DifferencesInEdit setter.
        /// </summary>
        public void OnOpen()
        {
            DifferencesInEdit = string.Empty;
            CommentLengthRequirementTip = $"Comment must be at least {CommentMinimumLength} characters to submit.";
            CommentLengthRequirementTipColor = new SolidColorBrush(Colors.Red);
            // Re-checks the save button against the current comment and read-only state.
            saveCommand.RaiseCanExecuteChanged();
        }

        /* Properties */
        public int MatchNumber { get => matchNumber; set => SetProperty(ref matchNumber, value); }
        /// <summary>
        /// The SetProperty result is ignored, so the difference text is rebuilt even when the same
        /// total is written again.
        /// </summary>
        public int BlueTotalPoints
        {
            get => blueTotalPoints;
            set
            {
                SetProperty(ref blueTotalPoints, value);
                UpdateMatchScoreChanges(AllianceType.Blue);
            }
        }
        public int RedTotalPoints
        {
            get => redTotalPoints;
            set
            {
                SetProperty(ref redTotalPoints, value);
                UpdateMatchScoreChanges(AllianceType.Red);
            }
        }
        public int TeamNumberBlue1 { get => teamNumberBlue1; set => SetProperty(ref teamNumberBlue1, value); }
        public int TeamNumberBlue2 { get => teamNumberBlue2; set => SetProperty(ref teamNumberBlue2, value); }
        public int TeamNumberBlue3 { get => teamNumberBlue3; set => SetProperty(ref teamNumberBlue3, value); }
        public int TeamNumberRed1 { get => teamNumberRed1; set => SetProperty(ref teamNumberRed1, value); }
        public int TeamNumberRed2 { get => teamNumberRed2; set => SetProperty(ref teamNumberRed2, value); }
        public int TeamNumberRed3 { get => teamNumberRed3; set => SetProperty(ref teamNumberRed3, value); }
        public bool Stations1and3Enabled { get => stations1and3Enabled; set => SetProperty(ref stations1and3Enabled, value); }
        public bool IsReadOnly { get => isReadOnly; set => SetProperty(ref isReadOnly, value); }
        /// <summary>
        /// After each change, recomputes the length flag and tip color and refreshes the save
        /// button, so typing past the minimum enables saving at once.
        /// </summary>
        public string CommentOnEdit
        {
            get => commentOnEdit;
            set
            {
                SetProperty(ref commentOnEdit, value);
                CommentMeetsLengthRequirement = commentOnEdit.Length >= CommentMinimumLength;
                CommentLengthRequirementTipColor = GetCommentTipColor();
                saveCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// The list must be non-empty: Last() throws on an empty sequence. OrderBy is stable, so
        /// among records with equal timestamps the one later in the list wins.
        /// </summary>
        public List<ScoreRecordGeneric<MatchScore>> Scores
        {
            get => scores;
            set
            {
                SetProperty(ref scores, value);

                mostRecentScoreRecord = scores.OrderBy(x => x.Timestamp).Last();
                LastModifiedTimestamp = mostRecentScoreRecord.Timestamp.ToLocalTime();
            }
        }
        public DateTime LastModifiedTimestamp { get => lastModifiedTimestamp; set => SetProperty(ref lastModifiedTimestamp, value); }
        /// <summary>
        /// An empty or null value is stored as the text "No Changes Made" with EditsMade false. Any
        /// other text sets EditsMade true.
        /// </summary>
        public string DifferencesInEdit
        {
            get => differencesInEdit;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    SetProperty(ref differencesInEdit, "No Changes Made");
                    EditsMade = false;
                }
                else
                {
                    SetProperty(ref differencesInEdit, value);
                    EditsMade = true;
                }
            }
        }
        public bool EditsMade { get => editsMade; set => SetProperty(ref editsMade, value); }
        public int CommentMinimumLength { get => commentMinimumLength; set => SetProperty(ref commentMinimumLength, value); }
        public string CommentLengthRequirementTip { get => commentLengthRequirementTip; set => SetProperty(ref commentLengthRequirementTip, value); }
        public bool CommentMeetsLengthRequirement { get => commentMeetsLengthRequirement; set => SetProperty(ref commentMeetsLengthRequirement, value); }
        public Brush CommentLengthRequirementTipColor { get => commentLengthRequirementTipColor; set => SetProperty(ref commentLengthRequirementTipColor, value); }
        public CardsDqViewModel OriginalCardsDqState { get => originalCardsDqState; set => SetProperty(ref originalCardsDqState, value); }
        public ICommand SaveCommand { get => saveCommand; }
        public ICommand CancelCommand { get => cancelCommand; }

        /* Methods */
        private void OnSaveCommand()
        {
            // Repeats the CanSave check for the case where the command runs while its rule is not
            // met.
            if (!CanSave())
            {
                messageBox.ShowMessage("Correct Errors", "Please provide a meaningful comment regarding the edits that have been made.", System.Windows.MessageBoxButton.OK);
                return;
            }

            // Only a change in which alliance leads, or a change to or from a tie, asks for
            // confirmation. Other edits save directly below.
            if (HaveEditsChangedOutcome())
            {
                MessageBoxResult? result = messageBox.ShowMessage("Match outcome has changed", "The edits made to this match have changed the outcome. Please make sure all edits are correct before saving the changes. \n\nWould you like to proceed with saving these changes?", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    controller.GameController.SaveEditMatch();
                    return;
                }
                else
                {
                    // Answering No skips SaveEditMatch, so the edit view stays open.
                    return; // do not proceed with closing view
                }
            }

            controller.GameController.SaveEditMatch();
        }

        private bool CanSave()
        {
            // A null comment makes the ?. comparison false, so saving is blocked until a comment
            // of at least CommentMinimumLength characters exists.
            return (isReadOnly == false) && CommentOnEdit?.Length >= CommentMinimumLength;
        }

        private void OnCancelCommand()
        {
            controller.GameController.CancelEditMatch();
        }

        /// <summary>
        /// Uses CanSave, so the tip also turns red in read-only mode even when the comment is long
        /// enough.
        /// </summary>
        private Brush GetCommentTipColor()
        {
            return CanSave() ? new SolidColorBrush(Colors.LimeGreen) : new SolidColorBrush(Colors.Red);
        }

        /// <summary>
        /// Compares the sign of blue minus red before and after the edit. Example: 50–40 (diff 10)
        /// becoming 40–40 (diff 0) returns true. 30–40 (diff −10) becoming 35–40 (diff −5) returns
        /// false.
        /// </summary>
        private bool HaveEditsChangedOutcome()
        {
            int originalScoreDifference = blueTotalPointsBeforeEdit - redTotalPointsBeforeEdit;
            int newScoreDifference = blueTotalPoints - redTotalPoints;

            if (originalScoreDifference < 0 && newScoreDifference >= 0)
            {
                return true;
            }
            else if (originalScoreDifference > 0 && newScoreDifference <= 0)
            {
                return true;
            }
            else if (originalScoreDifference == 0 && newScoreDifference != 0)
            {
                return true;
            }

            return false;
        }
        private void UpdateMatchScoreChanges(AllianceType colorParam)
        {
            // Score differences come from the controller only after this view and both alliance
            // scoring views report loaded. Before that, the stored score part stays as it was.
            if (loadComplete && controller.GameController.BlueScoringViewModelLoaded && controller.GameController.RedScoringViewModelLoaded)
            {
                /*
                 *  This takes what is different in the match score
                 *  and combines the card/dq changes with
                 *  the current match score changes, if any
                 */
                matchScoreChanges = controller.GameController.ScoreDifferences;
                // Card and DQ lines always come first, then the score lines.
                DifferencesInEdit = cardDqChanges + matchScoreChanges;
            }
        }

        /// <summary>
        /// Runs from the base-class setters after a card or DQ value changes. OriginalCardsDqState
        /// must be set before loadComplete becomes true, or the comparison dereferences null.
        /// </summary>
        protected override void UpdateCardDqChanges()
        {
            if (loadComplete)
            {
                // CurrentCardsDq builds a base-type copy whose hook is empty, so taking the
                // snapshot does not call back into this method.
                cardDqChanges = CardDqDifferences(CurrentCardsDq, OriginalCardsDqState);
                DifferencesInEdit = cardDqChanges + matchScoreChanges;
            }
        }
    }
}
