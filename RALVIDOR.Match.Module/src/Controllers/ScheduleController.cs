/*
 * Drives one event's match schedule: it loads the schedule, reacts to committed matches, ranks
 * teams and advances playoff alliances. Initialize subscribes the event-aggregator handlers. A
 * commit enters MatchCommited, which acts by tournament level: it retimes the schedule with
 * AdjustSchedule, rebuilds ranks through CalculateRank and AccumulateScore, or settles a series
 * through Wins, AdvanceWinner and FillBracket, then starts a database backup and a forced reload.
 * Storage and upload work runs on BackgroundWorker threads, and their completion handlers copy
 * results into the shared presentation model and publish them. The _postRanks field carries a
 * qualification commit's rank-upload request to the reload that follows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;
using RALVIDOR.Match.Module.Views;
using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Infrastructure;
using Microsoft.Win32;
using System.Windows;
using RALVIDOR.Infrastructure.Services;
using System.Collections;
using RALVIDOR.Infrastructure.Models;
using System.Security.Permissions;
using RALVIDOR.Infrastructure.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Match.Module.Events;

namespace RALVIDOR.Match.Module.Controllers
{
    /// <summary>
    /// Holds no schedule data of its own. Every collection it reads or writes lives on the shared
    /// EventManagerPresentationModel, so its changes are visible to anything else holding that same
    /// model instance. Much of the code assumes CurrentEvent and, after loading, CurrentMatch are
    /// set.
    /// </summary>
    public class ScheduleController : IScheduleController, IController
    {
        #region Constructor(s) ...
        /// <summary>
        /// Only stores the collaborators. No event subscriptions exist until Initialize is called,
        /// so a controller that is built but not initialized never reacts to commits, schedule
        /// changes, match navigation, rank recalculation requests or video switches.
        /// </summary>
        public ScheduleController(IScheduleView view, ILoggerFacade logger, EventManagerPresentationModel model, IUIEventDataService dataService, IFMSPublishService publishService, IMessageBoxService messageBox, IEventAggregator eventAggregator, IFIRSTUploadService firstUpload)
        {
            _view = view;
            this._logger = logger;
            this._model = model;
            this._publishService = publishService;
            this._dataService = dataService;
            this._messageBoxService = messageBox;
            this._eventAggregator = eventAggregator;
            this._firstUploadService = firstUpload;           
        }
        #endregion

        #region Class Data Member(s) ...
        /// <summary>
        /// One Random instance is kept for the controller's lifetime and shared by every
        /// RandomizeTeams call made from AdvanceWinner. Successive station shuffles therefore draw
        /// from one sequence instead of from separate generators created in quick succession.
        /// </summary>
        private Random _rnd = new Random();
        private IScheduleView _view;
        /// <summary>
        /// Set to true after a qualification commit has saved its ranks. The load-schedule
        /// completion handler reads it after the forced reload, uploads or exports the ranks once,
        /// and clears it. MatchCommited resets it to false at the start of every commit.
        /// </summary>
        private bool _postRanks = false;
        private ILoggerFacade _logger;
        private IUIEventDataService _dataService;
        private EventManagerPresentationModel _model;
        private IMessageBoxService _messageBoxService;
        private IEventAggregator _eventAggregator;
        private IFMSPublishService _publishService;
        private IFIRSTUploadService _firstUploadService;
        #endregion

        #region Properties ...
        public IScheduleView View
        {
            get { return _view; }
            set { _view = value; }
        }
        #endregion

        #region Public Function ...

        #region IController Members ...
        public void Close()
        {

        }
        #endregion
        #region Initialize() ...
        /// <summary>
        /// The third argument to each Subscribe keeps a strong reference to this controller, so the
        /// subscription lasts even if nothing else holds the controller. ThreadOption.UIThread
        /// matters because every handler edits model collections bound to the view or calls the
        /// view directly.
        /// </summary>
        public void Initialize()
        {
            _eventAggregator.GetEvent<ScheduleChanged>().Subscribe(LoadCurrentSchedule, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<SelectNextMatchEvent>().Subscribe(SelectNextMatch, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<MatchCommitedEvent>().Subscribe(MatchCommited, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<RecalculateAllRanksEvent>().Subscribe(CalculateAllRanks, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<VideoSwitchEvent>().Subscribe(VideoSwitched, ThreadOption.UIThread, true);
        }

        #endregion



        #region LoadCurrentSchedule() ...
        /// <summary>
        /// Reloads only when the schedule is empty or the caller forces it, and MatchCommited
        /// always forces it. In match test mode nothing is loaded at all: the in-memory schedule
        /// stays as it is, and a pending rank upload flagged in _postRanks waits for a later load.
        /// </summary>
        public void LoadCurrentSchedule(bool force)
        {
            if ((_model.CurrentSchedule.Count == 0) || force)
            {
                if (!_model.MatchTestMode)
                {
                    LoadSchedule();
                }
            }

        }
        public void UpdateSchedule()
        {
            
        }
        /// <summary>
        /// Each call creates a fresh BackgroundWorker. The busy indicator is turned on here and off
        /// in loadScheduleWorker_RunWorkerCompleted. That handler makes all the model updates, on
        /// the UI thread and only after the worker's reads finished.
        /// </summary>
        private void LoadSchedule()
        {
            BackgroundWorker _loadScheduleWorker = new BackgroundWorker();
            _loadScheduleWorker.DoWork += new DoWorkEventHandler(loadScheduleWorker_DoWork);
            _loadScheduleWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadScheduleWorker_RunWorkerCompleted);
            _messageBoxService.ShowBusy(true);
            // The argument is the current _postRanks value, but the completion handler reads the
            // field directly rather than the argument.
            _loadScheduleWorker.RunWorkerAsync(_postRanks);
        }
        public void UpdateTeamLight(TeamLight teamlight)
        {

        }
        #endregion
        #region MatchCommited() ...
        /// <summary>
        /// Handles a committed score. TournamentLevel 1, 2 or 3 picks the branch, and any other
        /// level goes straight to the backup and reload. An exception anywhere in a branch is
        /// logged and shown, and the backup and reload are then skipped because they sit inside the
        /// same try block.
        /// </summary>
        public void MatchCommited(MatchInfo match)
        {     
            try
            {
                // Cleared first so that a flag left over from an earlier qualification commit
                // cannot start a rank upload after a practice or elimination commit.
                _postRanks = false;

                switch (match.TournamentLevel)
                {
                    case 1: // practice round
                        {
                            // adjust the schedule
                            if (Settings.Default.PracticeScheduleIsDynamic)
                            {
                                if (AdjustSchedule(match, DateTime.Now))
                                {
                                    // Saved only when dynamic practice timing is on and
                                    // AdjustSchedule found the match and rewrote times. The whole
                                    // current schedule is written under the active level, then
                                    // every row is marked clean so later saves start from a clean
                                    // state.
                                    _dataService.SaveSchedule(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel, _model.CurrentSchedule);
                                    // reset to clean flag
                                    foreach (ScheduleDetailInfo detail1 in _model.CurrentSchedule)
                                    {
                                        detail1.MarkClean();
                                    }
                                }
                            }
                            // Turns on WpaKeyIsValid for each non-bypassed team in the match whose
                            // flag was off, and saves only those teams.
                            SetTeamsWPAKeyIsValid(match);
                        }
                        break;
                    case 2: // Qualification round
                        {
                            // adjust the schedule
                            if (Settings.Default.QualificationScheduleIsDynamic)
                            {
                                if (AdjustSchedule(match, DateTime.Now))
                                {
                                    // Same rule as practice: the schedule is written only when
                                    // dynamic qualification timing is on and AdjustSchedule
                                    // returned true.
                                    _dataService.SaveSchedule(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel, _model.CurrentSchedule);
                                    // reset to clean flag
                                    foreach (ScheduleDetailInfo detail1 in _model.CurrentSchedule)
                                    {
                                        detail1.MarkClean();
                                    }
                                }
                            }
                            SetTeamsWPAKeyIsValid(match);
                            // Calculate the rank                
                            CalculateRank(match);

                            // Save the rank
                            try
                            {
                                // The rank save has its own try, so a storage failure is reported
                                // while the dirty flags are still reset and the match results
                                // still posted.
                                _dataService.SaveRanks(_model.CurrentEvent.EventId, _model.Ranks);
                            }
                            catch (Exception ex)
                            {
                                _logger.Log("Unable to save the ranking information", ex);
                                _messageBoxService.ShowError("Unable to save the ranking information", ex);
                            }
                            // Reset the Changed flag on ranks
                            foreach (TeamRankingInfo rank in _model.Ranks)
                            {
                                rank.MarkClean();
                            }
                            // Match results are posted now. The rank upload waits until the reload
                            // below has refreshed Ranks from storage, which _postRanks signals.
                            PostMatchResults();
                            _postRanks = true;
                        }
                        break;
                    case 3: // Elimination round
                        {
                            if (Settings.Default.EliminationScheduleIsDynamic)
                            {
                                // The return value of AdjustSchedule is not used here, and the
                                // schedule is saved below whether or not any times moved.
                                AdjustSchedule(match, DateTime.Now);
                            }

                            _dataService.SaveSchedule(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel, _model.CurrentSchedule);
                            // calculate next rounds if needed
                            CalculateElimination(match);
                        }
                        break;
                    default:
                        {

                        }
                        break;
                }

                // DB backup
                DoDBBackup();

                // The forced reload replaces CurrentSchedule and Ranks with what storage now holds
                // and selects the next NotStarted match. It publishes the open schedule and
                // uploads ranks if _postRanks was set above.
                LoadCurrentSchedule(true);
                
 
            }
            catch (Exception exp)
            {
                _logger.Log("Error commiting the match: " + exp.Message, exp);
                _messageBoxService.ShowError("Unable to commit the match", exp);
            }
            finally
            {
                
            }
        }
        #endregion
        #region CalculateElimination() ...
        /// <summary>
        /// Runs after an elimination commit. It settles the series with Wins, moves the winning
        /// alliance forward with AdvanceWinner, and saves every match flagged dirty. It then
        /// refreshes and publishes the bracket and posts the match results. Ranks are not touched
        /// for eliminations.
        /// </summary>
        public void CalculateElimination(MatchInfo match)
        {
            string winner;
            // Trim guards against padded text. Wins builds its result only from "None", "Red" or
            // "Blue".
            winner = Wins(match.MatchNumber).Trim();
            if (winner == "None" || winner == "Red" || winner == "Blue")
            {
                // With "None", AdvanceWinner reopens later canceled games in this series and
                // writes zero team ids into the next series' alliance, which clears an earlier
                // advancement.
                AdvanceWinner(match, winner);
            }

            ObservableCollection<MatchInfo> matches = new ObservableCollection<MatchInfo>();

            // Schedule rows are marked clean as they are scanned. Only their match objects that
            // are still flagged dirty, such as the next-series games AdvanceWinner marks, are
            // gathered for saving.
            foreach (ScheduleDetailInfo detail in _model.CurrentSchedule)
            {
                detail.MarkClean();
                if (detail.Match != null && detail.Match.IsDirty)
                {
                    matches.Add(detail.Match);
                }
            }

            // save matches back to DB
            _dataService.SaveMatches(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel, matches);

            // Flags are cleared only after SaveMatches returns. If it throws, MatchCommited's
            // handler reports the error and these matches stay dirty.
            foreach (MatchInfo match2 in matches)
            {
                match2.MarkClean();
            }

            // build the bracket and save to data storage
            FillBracket(_model.Bracket, _model.CurrentSchedule);
            SendBracketInfo(_model.Bracket);
            
            // Posting happens after the bracket has been published, so a slow or failing upload
            // cannot hold back the bracket display.
            PostMatchResults();
        }
        #endregion

        #region SelectNextMatch() ...
        /// <summary>
        /// Moves the current match forward for a positive direction, and backward for zero or a
        /// negative one. Rows without a match and canceled matches are skipped. Example: current
        /// match 5, match 6 canceled and 7 not started, so direction 1 selects 7. If nothing
        /// qualifies, CurrentMatch and the view selection stay unchanged.
        /// </summary>
        public void SelectNextMatch(int direction)
        {
            if (direction > 0)
            {
                IOrderedEnumerable<ScheduleDetailInfo> orderByMatchNumber = from m in _model.CurrentSchedule
                                                                            where m.Match != null && m.Match.MatchNumber > _model.CurrentMatch.MatchNumber && m.Match.MatchStatus != "Canceled"
                                                                            orderby m.Match.MatchNumber
                                                                            select m;
                // Ordered ascending and taking the first element gives the nearest higher match
                // number.
                ScheduleDetailInfo matchDetail = orderByMatchNumber.FirstOrDefault<ScheduleDetailInfo>();
                if(matchDetail != null)
                {
                    _model.CurrentMatch = matchDetail.Match;
                    
                    _view.SelectedItem(matchDetail);
                } 
            }
            else
            {
                IOrderedEnumerable<ScheduleDetailInfo> orderByMatchNumber = from m in _model.CurrentSchedule
                                                                            where m.Match != null && m.Match.MatchNumber < _model.CurrentMatch.MatchNumber && m.Match.MatchStatus != "Canceled"
                                                                            orderby m.Match.MatchNumber
                                                                            select m;

                // Same ascending order, so the last element is the nearest lower match number.
                ScheduleDetailInfo matchDetail = orderByMatchNumber.LastOrDefault<ScheduleDetailInfo>();
                if (matchDetail != null)
                {
                    _model.CurrentMatch = matchDetail.Match;

                    
                    _view.SelectedItem(matchDetail);
                }
            }
            // Published in every case, including when no move happened, so listeners of
            // UpdateFCUIScreenEvent always refresh.
            _eventAggregator.GetEvent<UpdateFCUIScreenEvent>().Publish(0);
        }
        #endregion
        #region FillBracket() ...
        /// <summary>
        /// Copies team ids from fixed match numbers into the bracket object. With EliminationType
        /// 1, matches 1 to 4 fill the four quarter-final slots, 13 and 14 the semi-final slots and
        /// 19 the final. Otherwise matches 1 and 2 fill the semi-finals and 7 the final. Slots
        /// whose match number is absent from the schedule keep their previous values.
        /// </summary>
        private void FillBracket(BracketInfo bracketInfo, ObservableCollection<ScheduleDetailInfo> schedule)
        {
            if (Settings.Default.EliminationType == 1)
            {
                foreach (ScheduleDetailInfo detail in schedule)
                {
                    if (detail.Match != null)
                    {
                        if (detail.Match.MatchNumber == 1)
                        {
                            bracketInfo.QtrFinal1Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.QtrFinal1Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.QtrFinal1Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.QtrFinal1Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.QtrFinal1Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.QtrFinal1Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 2)
                        {
                            bracketInfo.QtrFinal2Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.QtrFinal2Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.QtrFinal2Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.QtrFinal2Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.QtrFinal2Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.QtrFinal2Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 3)
                        {
                            bracketInfo.QtrFinal3Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.QtrFinal3Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.QtrFinal3Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.QtrFinal3Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.QtrFinal3Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.QtrFinal3Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 4)
                        {
                            bracketInfo.QtrFinal4Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.QtrFinal4Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.QtrFinal4Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.QtrFinal4Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.QtrFinal4Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.QtrFinal4Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 13)
                        {
                            bracketInfo.SemiFinal1Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.SemiFinal1Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.SemiFinal1Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.SemiFinal1Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.SemiFinal1Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.SemiFinal1Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 14)
                        {
                            bracketInfo.SemiFinal2Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.SemiFinal2Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.SemiFinal2Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.SemiFinal2Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.SemiFinal2Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.SemiFinal2Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 19)
                        {
                            bracketInfo.FinalBlue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.FinalBlue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.FinalBlue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.FinalRed1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.FinalRed2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.FinalRed3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                    }
                }
            }
            else
            {
                // In this layout the quarter-final fields are not written at all, so they keep
                // whatever values the bracket already held.
                foreach (ScheduleDetailInfo detail in schedule)
                {
                    if (detail.Match != null)
                    {
                        if (detail.Match.MatchNumber == 1)
                        {
                            bracketInfo.SemiFinal1Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.SemiFinal1Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.SemiFinal1Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.SemiFinal1Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.SemiFinal1Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.SemiFinal1Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 2)
                        {
                            bracketInfo.SemiFinal2Blue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.SemiFinal2Blue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.SemiFinal2Blue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.SemiFinal2Red1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.SemiFinal2Red2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.SemiFinal2Red3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                        if (detail.Match.MatchNumber == 7)
                        {
                            bracketInfo.FinalBlue1 = detail.Match.BlueAllianceStation1.TeamId;
                            bracketInfo.FinalBlue2 = detail.Match.BlueAllianceStation2.TeamId;
                            bracketInfo.FinalBlue3 = detail.Match.BlueAllianceStation3.TeamId;
                            bracketInfo.FinalRed1 = detail.Match.RedAllianceStation1.TeamId;
                            bracketInfo.FinalRed2 = detail.Match.RedAllianceStation2.TeamId;
                            bracketInfo.FinalRed3 = detail.Match.RedAllianceStation3.TeamId;
                        }
                    }
                }
            }
        }

        #endregion
        #region PostMatchResults() ...
        /// <summary>
        /// Uploading or exporting happens only when today falls inside the event's dates, or when
        /// the test-event-code setting is on. Otherwise only a warning is logged.
        /// </summary>
        private void PostMatchResults()
        {
            if (DateInRange(_model.CurrentEvent.Start, _model.CurrentEvent.End, DateTime.Now) || Settings.Default.UseTestEventCode)
            {
                // Logs only. The posting is not stopped here; the worker argument below turns it
                // into an export.
                if (Settings.Default.NetworkSpeed != "H")
                {
                    _logger.Log("Highspeed internet access has not been selected in the Wizard so the Match Result upload has been skipped", Category.Warn, Priority.High);
                }

 

                BackgroundWorker _postMatchResultsWorker = new BackgroundWorker();
                _postMatchResultsWorker.DoWork += new DoWorkEventHandler(postMatchResultsWorker_DoWork);
                _postMatchResultsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(postMatchResultsWorker_RunWorkerCompleted);
                // An argument of true selects ExportMatches and false selects UploadMatches.
                // Example: DisableUploadsOnCommitScore off with NetworkSpeed "H" gives false and a
                // real upload, while either other setting gives an export.
                _postMatchResultsWorker.RunWorkerAsync(Settings.Default.DisableUploadsOnCommitScore || Settings.Default.NetworkSpeed != "H");
            }
            else {
                _logger.Log("The Server current Date does not fall withing the selected events Start and End dates, so the Match Results were not uploaded to the FIRST web site", Category.Warn, Priority.High);
            }       
        }
        #endregion
        #region PostRankResults() ...
        /// <summary>
        /// Unlike PostMatchResults, disabled commit uploads return here with nothing exported. When
        /// the worker starts, its argument can therefore be true only because NetworkSpeed is not
        /// "H".
        /// </summary>
        private void PostRankResults()
        {
            if (Settings.Default.DisableUploadsOnCommitScore)
            {             
                _logger.Log("The uploads are turned off for commited scores", Category.Info, Priority.High);
                return;
            }

            // Uses the same inclusive date check, and the same test-event-code override, as the
            // match upload.
            if (DateInRange(_model.CurrentEvent.Start, _model.CurrentEvent.End, DateTime.Now) || Settings.Default.UseTestEventCode)
            {
                if (Settings.Default.NetworkSpeed != "H")
                {
                    _logger.Log("Highspeed internet access has not been selected in the Wizard so the Rank upload has been skipped", Category.Warn, Priority.High);
                }
                

  
                BackgroundWorker _postRankWorker = new BackgroundWorker();
                _postRankWorker.DoWork += new DoWorkEventHandler(postRankResultsWorker_DoWork);
                _postRankWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(postRankResultsWorker_RunWorkerCompleted);
                _postRankWorker.RunWorkerAsync(Settings.Default.DisableUploadsOnCommitScore || Settings.Default.NetworkSpeed != "H");
            }
            else
            {
                _logger.Log("The Server current Date does not fall withing the selected events Start and End dates, so the Ranks were not uploaded to the FIRST web site", Category.Warn, Priority.High);
            }
        }
        #endregion
        #region backupDatabaseWorker ...
        /// <summary>
        /// Runs on a worker thread. ResultCode starts at 1, so an exception leaves it at 1. It
        /// becomes 0 only when the backup response code is 1, and any other response code also
        /// gives 1. The exception is stored rather than rethrown so the completion handler can show
        /// it.
        /// </summary>
        private void backupDatabaseWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ScheduleDataResult result = new ScheduleDataResult();
            result.ResultCode = 1;
            try
            {
                result.BackupResponse = _dataService.IncrementalBackupDatabase();
                if (result.BackupResponse.ResponseCode != 1)
                {
                    result.ResultCode = 1;
                }
                else
                {
                    result.ResultCode = 0;
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            e.Result = result;
        }

        /// <summary>
        /// Runs on the UI thread once the backup worker ends and always hides the busy indicator
        /// first. Success passes the backup file name to the publish service for the current event.
        /// </summary>
        private void backupDatabaseWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ScheduleDataResult results = e.Result as ScheduleDataResult;
            _messageBoxService.ShowBusy(false);
            switch (results.ResultCode)
            {
                case 1:
                    {

                        string msg = "Unable to backup the database";
                        // BackupResponse is null when IncrementalBackupDatabase threw, so the
                        // generic text is shown together with the stored exception.
                        if (results.BackupResponse != null)
                        {
                            msg = results.BackupResponse.ResponseMessage;
                        }
                        _messageBoxService.ShowError(msg, results.Exception);
                    }
                    break;
                default:
                    {

                        var data = new BackupData();

                        // Reached only with ResultCode 0, which requires a returned response, so
                        // BackupResponse is set here.
                        data.FileName = results.BackupResponse.FileName;

                        _publishService.BackupCompleted(_model.CurrentEvent.EventId, data);
                        
                    }
                   
                    break;
            }
        }
        #endregion
        #region DoDBBackup() ...
        /// <summary>
        /// Started by MatchCommited just before the forced reload, so the backup and the reload run
        /// on separate workers. Each shows the busy indicator when it starts and hides it when it
        /// completes.
        /// </summary>
        private void DoDBBackup()
        {
            BackgroundWorker _dataSaveWorker = new BackgroundWorker();
            _dataSaveWorker.DoWork += new DoWorkEventHandler(backupDatabaseWorker_DoWork);
            _dataSaveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backupDatabaseWorker_RunWorkerCompleted);
            _messageBoxService.ShowBusy(true);
            _dataSaveWorker.RunWorkerAsync();
        }
        #endregion
        #region postMatchResultsWorker ...
        private void postMatchResultsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Runs on a worker thread and reads the model's schedules directly. The active level
        /// decides which list is the current one. During qualification, the current schedule goes
        /// with the elimination schedule; during playoffs, the qualification schedule goes with the
        /// current one. Other levels send nothing. Every exception is only logged, because the
        /// completion handler does nothing.
        /// </summary>
        private void postMatchResultsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
           

            try
            {
                // The flag decided in PostMatchResults: false uploads, true exports.
                if (!(bool)e.Argument)
                {
                    if (_model.CurrentEvent.ActiveTournamentLevel == (int)TournamentLevel.Qualification)
                    {
                        // Rows without a match are dropped and the rest ordered by match number
                        // only for the qualification-side list. The elimination-side list is
                        // passed whole.
                        _firstUploadService.UploadMatches(_model.CurrentEvent, (from a in _model.CurrentSchedule where a.Match != null orderby a.Match.MatchNumber select a).ToList(), _model.EliminationSchedule.ToList());
                    }
                    if (_model.CurrentEvent.ActiveTournamentLevel == (int)TournamentLevel.Playoff)
                    {
                        _firstUploadService.UploadMatches(_model.CurrentEvent, (from a in _model.QualificationSchedule where a.Match != null orderby a.Match.MatchNumber select a).ToList(), _model.CurrentSchedule.ToList());
                    }
                }
                else
                {
                    // Same list selection as above, but the data goes through ExportMatches
                    // instead of being uploaded.
                    _logger.Log("The uploads are turned off for commited scores", Category.Info, Priority.High);
                    if (_model.CurrentEvent.ActiveTournamentLevel == (int)TournamentLevel.Qualification)
                    {
                        _firstUploadService.ExportMatches(_model.CurrentEvent, (from a in _model.CurrentSchedule where a.Match != null orderby a.Match.MatchNumber select a).ToList(), _model.EliminationSchedule.ToList());
                    }
                    if (_model.CurrentEvent.ActiveTournamentLevel == (int)TournamentLevel.Playoff)
                    {
                        _firstUploadService.ExportMatches(_model.CurrentEvent, (from a in _model.QualificationSchedule where a.Match != null orderby a.Match.MatchNumber select a).ToList(), _model.CurrentSchedule.ToList());
                    }
                }
            }
            catch (ApplicationException ex)
            {
                _logger.Log("Error while posting the schedule", ex);
            }
            catch (Exception ex)
            {
                _logger.Log("Error while posting the schedule", ex);
            }
        }
        #endregion
        #region postRankResultsWorker ...
        private void postRankResultsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Sends the full rank list from the model. The argument picks ExportRanks over
        /// UploadRanks, and errors are only logged.
        /// </summary>
        private void postRankResultsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (!(bool)e.Argument)
                {
                    _firstUploadService.UploadRanks(_model.CurrentEvent, _model.Ranks.ToList());
                }
                else {
                    _firstUploadService.ExportRanks(_model.CurrentEvent, _model.Ranks.ToList());
                }
                
            }
            catch (ApplicationException ex)
            {
                _logger.Log("Error while posting the ranks", ex);
            }
            catch (Exception ex)
            {
                _logger.Log("Error while posting the ranks", ex);
            }
        }
        #endregion
        #region DateInRange() ...
        /// <summary>
        /// Compares calendar dates only and is inclusive at both ends. Any time on the start or end
        /// day counts, and any time on the day after the end date fails.
        /// </summary>
        private Boolean DateInRange(DateTime start, DateTime end, DateTime testTime)
        {
            if ((testTime.Date >= start.Date) && (testTime.Date <= end.Date))
            {
                return true;
            }
            return false;
        }
        #endregion
        #region SendBracketInfo() ...
        /// <summary>
        /// Publishes the bracket for the current event. Callers fill it with FillBracket first, so
        /// the published ids reflect the current schedule.
        /// </summary>
        private void SendBracketInfo(BracketInfo bracketInfo)
        {
            _publishService.BracketUpdated(_model.CurrentEvent.EventId, bracketInfo);
        }
        #endregion

        #region AdvanceWinner() ...
        /// <summary>
        /// Applies one elimination series' result. First it edits the games of the series holding
        /// currentMatch. With a winner, every game not yet Complete is canceled. With none,
        /// canceled games numbered after currentMatch are set back to NotStarted. The winning
        /// alliance's three team ids, with an alternate swapped in where the alliance records one,
        /// then go into all three games of the series named by the map's ToMatchNumber.
        /// </summary>
        private void AdvanceWinner(MatchInfo currentMatch, string winner)
        {
            MatchInfo[] nextMatches = FindMatches(FindEliminationMap(currentMatch.MatchNumber));

            // Example: in a three-game series blue wins games 1 and 2, so committing game 2
            // cancels game 3.
            if (winner != "None")
            {
                for (int i = 0; i < nextMatches.Length; i++)
                {
                    if (nextMatches[i].MatchStatus.Trim() != "Complete")
                    {
                        nextMatches[i].MatchStatus = "Canceled";
                    }
                }
            }
            else
            {
                // Only games after the committed one are reopened, so an earlier canceled game
                // stays canceled.
                foreach (MatchInfo match in nextMatches)
                {
                    if (match.MatchNumber > currentMatch.MatchNumber)
                    {
                        if (match.MatchStatus.Trim() == "Canceled")
                        {
                            match.MatchStatus = "NotStarted";
                        }
                    }
                }
            }

            // These stay zero when there is no winner, so the next series' alliance is cleared
            // rather than filled.
            int teamId1 = 0;
            int teamId2 = 0;
            int teamId3 = 0;

            if (winner == "Blue")
            {
                teamId1 = currentMatch.BlueAllianceStation1.TeamId;
                teamId2 = currentMatch.BlueAllianceStation2.TeamId;
                teamId3 = currentMatch.BlueAllianceStation3.TeamId;
            }
            else if (winner == "Red")
            {
                teamId1 = currentMatch.RedAllianceStation1.TeamId;
                teamId2 = currentMatch.RedAllianceStation2.TeamId;
                teamId3 = currentMatch.RedAllianceStation3.TeamId;
            }
            else
            {
                teamId1 = 0;
                teamId2 = 0;
                teamId3 = 0;
            }


            // The alliance is found through the first team id only. Its substitution is then
            // applied to whichever of the three ids holds the replaced member.
            if (teamId1 != 0)
            {
                foreach (AllianceInfo alliance in _model.Alliances)
                {
                    if (teamId1 == alliance.CaptainTeamId || teamId1 == alliance.FirstRoundTeamId || teamId1 == alliance.SecondRoundTeamId)
                    {
                        // AlternateReplaced 0 means no substitution. The search ends at the first
                        // alliance that contains the team.
                        if (alliance.AlternateReplaced == 0)
                        {
                            break;
                        }
                        if (alliance.AlternateTeamId != null)
                        {
                            if (alliance.AlternateTeamId == 0)
                            {
                                break;
                            }
                            // AlternateReplaced picks which member the alternate replaces: 1 the
                            // captain, 2 the first-round team, 3 the second-round team. Example:
                            // captain 100, first-round 200, second-round 300, alternate 400 and
                            // AlternateReplaced 2, so the advancing ids 100, 200, 300 become 100,
                            // 400, 300.
                            switch (alliance.AlternateReplaced)
                            {
                                case 1:
                                    {
                                        if (teamId1 == alliance.CaptainTeamId)
                                        {
                                            teamId1 = alliance.AlternateTeamId;
                                        }
                                        if (teamId2 == alliance.CaptainTeamId)
                                        {
                                            teamId2 = alliance.AlternateTeamId;
                                        }
                                        if (teamId3 == alliance.CaptainTeamId)
                                        {
                                            teamId3 = alliance.AlternateTeamId;
                                        }
                                    }
                                    break;
                                case 2:
                                    {
                                        if (teamId1 == alliance.FirstRoundTeamId)
                                        {
                                            teamId1 = alliance.AlternateTeamId;
                                        }
                                        if (teamId2 == alliance.FirstRoundTeamId)
                                        {
                                            teamId2 = alliance.AlternateTeamId;
                                        }
                                        if (teamId3 == alliance.FirstRoundTeamId)
                                        {
                                            teamId3 = alliance.AlternateTeamId;
                                        }
                                    }
                                    break;
                                case 3:
                                    {
                                        if (teamId1 == alliance.SecondRoundTeamId)
                                        {
                                            teamId1 = alliance.AlternateTeamId;
                                        }
                                        if (teamId2 == alliance.SecondRoundTeamId)
                                        {
                                            teamId2 = alliance.AlternateTeamId;
                                        }
                                        if (teamId3 == alliance.SecondRoundTeamId)
                                        {
                                            teamId3 = alliance.AlternateTeamId;
                                        }
                                    }
                                    break;
                                default:
                                    {
                                    }
                                    break;
                            }
                            // Leaves the alliance loop after the first matching alliance with an
                            // alternate set, whatever the switch did.
                            break;
                        }
                    }
                }
            }
            // Looked up again for the committed match. A ToMatchNumber of 0 marks a series whose
            // winner is not carried to any later series.
            EliminationMapInfo map = FindEliminationMap(currentMatch.MatchNumber);

            if (map.ToMatchNumber != 0)
            {
                // FindMatch returns one game of the destination series. That game's own map entry
                // then yields all three games, and each receives the same three team ids.
                MatchInfo nextMatch = FindMatch(map.ToMatchNumber);
                nextMatches = FindMatches(FindEliminationMap(nextMatch.MatchNumber));

                // ToAlliance "Blue" fills the blue stations and any other value fills red. The
                // RandomizeTeams flag is 2 for blue and 1 for red, and each game gets its own
                // shuffled station order.
                if (map.ToAlliance.Trim() == "Blue")
                {
                    nextMatches[0].BlueAllianceStation1.TeamId = teamId1;
                    nextMatches[0].BlueAllianceStation2.TeamId = teamId2;
                    nextMatches[0].BlueAllianceStation3.TeamId = teamId3;

                    nextMatches[0].MarkDirty();

                    nextMatches[1].BlueAllianceStation1.TeamId = teamId1;
                    nextMatches[1].BlueAllianceStation2.TeamId = teamId2;
                    nextMatches[1].BlueAllianceStation3.TeamId = teamId3;

                    nextMatches[1].MarkDirty();

                    nextMatches[2].BlueAllianceStation1.TeamId = teamId1;
                    nextMatches[2].BlueAllianceStation2.TeamId = teamId2;
                    nextMatches[2].BlueAllianceStation3.TeamId = teamId3;
                    nextMatches[2].MarkDirty();

                    RandomizeTeams(nextMatches[0], _rnd, 2);
                    RandomizeTeams(nextMatches[1], _rnd, 2);
                    RandomizeTeams(nextMatches[2], _rnd, 2);
                }
                else
                {
                    nextMatches[0].RedAllianceStation1.TeamId = teamId1;
                    nextMatches[0].RedAllianceStation2.TeamId = teamId2;
                    nextMatches[0].RedAllianceStation3.TeamId = teamId3;
                    nextMatches[0].MarkDirty();

                    nextMatches[1].RedAllianceStation1.TeamId = teamId1;
                    nextMatches[1].RedAllianceStation2.TeamId = teamId2;
                    nextMatches[1].RedAllianceStation3.TeamId = teamId3;
                    nextMatches[1].MarkDirty();

                    nextMatches[2].RedAllianceStation1.TeamId = teamId1;
                    nextMatches[2].RedAllianceStation2.TeamId = teamId2;
                    nextMatches[2].RedAllianceStation3.TeamId = teamId3;
                    nextMatches[2].MarkDirty();

                    RandomizeTeams(nextMatches[0], _rnd, 1);
                    RandomizeTeams(nextMatches[1], _rnd, 1);
                    RandomizeTeams(nextMatches[2], _rnd, 1);
                }

                // Destination games are reopened, which also undoes any cancellation left from an
                // earlier advancement into that series.
                if (nextMatches[0].MatchStatus.Trim() != "NotStarted")
                {
                    nextMatches[0].MatchStatus = "NotStarted";
                }

                if (nextMatches[1].MatchStatus.Trim() != "NotStarted")
                {
                    nextMatches[1].MatchStatus = "NotStarted";
                }

                if (nextMatches[2].MatchStatus.Trim() != "NotStarted")
                {
                    nextMatches[2].MatchStatus = "NotStarted";
                }
            }
        }
        #endregion
        #region FindMatch() ...
        /// <summary>
        /// Returns the match of the first CurrentSchedule row with this number, or null when no row
        /// has it. Other schedules in the model are not searched.
        /// </summary>
        public MatchInfo FindMatch(int matchNumber)
        {
            foreach (ScheduleDetailInfo detail in _model.CurrentSchedule)
            {
                if (detail.Match != null && detail.Match.MatchNumber == matchNumber)
                {
                    return detail.Match;
                }
            }
            return null;
        }
        #endregion
        #region RandomizeTeams() ...
        /// <summary>
        /// Reorders one alliance's three team ids across its stations. rnd.Next(1, 7) returns 1
        /// through 6, and the six cases are the six permutations, so each order is equally likely
        /// and case 1 keeps the order. Example: stations A, B, C under case 3 become B, C, A. A
        /// team value of 1 means red, anything else blue.
        /// </summary>
        public void RandomizeTeams(MatchInfo match, Random rnd, int team)
        {
            int newArrangement = rnd.Next(1, 7);
            int origTeam1 = 0;
            int origTeam2 = 0;
            int origTeam3 = 0;
            int newTeam1 = 0;
            int newTeam2 = 0;
            int newTeam3 = 0;

            if (team == 1)
            {
                origTeam1 = match.RedAllianceStation1.TeamId;
                origTeam2 = match.RedAllianceStation2.TeamId;
                origTeam3 = match.RedAllianceStation3.TeamId;
            }
            else
            {
                origTeam1 = match.BlueAllianceStation1.TeamId;
                origTeam2 = match.BlueAllianceStation2.TeamId;
                origTeam3 = match.BlueAllianceStation3.TeamId;
            }

            switch (newArrangement)
            {
                case 1:
                    newTeam1 = origTeam1;
                    newTeam2 = origTeam2;
                    newTeam3 = origTeam3;
                    break;
                case 2:
                    newTeam1 = origTeam2;
                    newTeam2 = origTeam1;
                    newTeam3 = origTeam3;
                    break;
                case 3:
                    newTeam1 = origTeam2;
                    newTeam2 = origTeam3;
                    newTeam3 = origTeam1;
                    break;
                case 4:
                    newTeam1 = origTeam3;
                    newTeam2 = origTeam2;
                    newTeam3 = origTeam1;
                    break;
                case 5:
                    newTeam1 = origTeam3;
                    newTeam2 = origTeam1;
                    newTeam3 = origTeam2;
                    break;
                case 6:
                    newTeam1 = origTeam1;
                    newTeam2 = origTeam3;
                    newTeam3 = origTeam2;
                    break;
                default:
                    break;
            }
            if (team == 1)
            {
                match.RedAllianceStation1.TeamId = newTeam1;
                match.RedAllianceStation2.TeamId = newTeam2;
                match.RedAllianceStation3.TeamId = newTeam3;
            }
            else
            {
                match.BlueAllianceStation1.TeamId = newTeam1;
                match.BlueAllianceStation2.TeamId = newTeam2;
                match.BlueAllianceStation3.TeamId = newTeam3;
            }
        }
        #endregion
        #region Wins() ...
        /// <summary>
        /// Determines the winner of the match and handles any forfeit scenerios.
        /// </summary>
        /// <param name="matchNumber">The Match Number</param>
        /// <returns>The alliance that is the winner in the match. If no match has a clear winner then "None" is returned</returns>
        private string Wins(int matchNumber)
        {
            string wins = "None";
            // The series is found through the elimination map, so matchNumber may be any of its
            // games.
            EliminationMapInfo map = FindEliminationMap(matchNumber);
            MatchInfo[] matches = FindMatches(map);
            int scoreRed = 0;
            int scoreBlue = 0;
            for (int i = 0; i < matches.Length; i++)
            {
                // Games not yet Complete are ignored, so canceled or unplayed games never count
                // toward either side.
                if (matches[i].MatchStatus.Trim() == "Complete")
                {
                    if (matches[i].Score.Winner.Trim() == "Blue")
                    {
                        scoreBlue++;
                    }
                    if (matches[i].Score.Winner.Trim() == "Red")
                    {
                        scoreRed++;
                    }
                }
            }
            // A side needs two wins. With one win each, or a tie recorded as the winner, the
            // result stays "None". Example: blue wins games 1 and 2, so scoreBlue is 2 and "Blue"
            // is returned without game 3.
            if (scoreBlue > 1)
            {
                wins = "Blue";
            }
            if (scoreRed > 1)
            {
                wins = "Red";
            }
            return wins.ToString();
        }
        #endregion
        #region FindMatches() ...
        /// <summary>
        /// Collects the matches whose numbers appear in the map's three FromMatchNumber fields, in
        /// schedule order, into a three-element array. Slots for numbers not found in
        /// CurrentSchedule stay null.
        /// </summary>
        private MatchInfo[] FindMatches(EliminationMapInfo map)
        {
            MatchInfo[] matches = new MatchInfo[3];
            int index = 0;
            foreach (ScheduleDetailInfo detail in _model.CurrentSchedule)
            {
                if (detail.Match != null)
                {
                    // A row is taken when its match number equals any of the three source numbers.
                    // Rows without a match, such as breaks, are skipped.
                    if (detail.Match.MatchNumber == map.FromMatchNumber1 || detail.Match.MatchNumber == map.FromMatchNumber2 || detail.Match.MatchNumber == map.FromMatchNumber3)
                    {
                        matches[index] = detail.Match;
                        index++;
                    }
                }
            }
            return matches;
        }
        #endregion
        #region FindEliminationMap() ...
        /// <summary>
        /// Returns the first map entry that lists matchNumber among its source games, or null when
        /// none does. The EliminationType setting decides which entries are eligible: type 1
        /// ignores EliminationId 8 to 10, and any other type ignores 1 to 7. This keeps entries for
        /// the other layout from matching the same match number.
        /// </summary>
        private EliminationMapInfo FindEliminationMap(int matchNumber)
        {
            EliminationMapInfo map = null;
            foreach (EliminationMapInfo e in _model.EliminationMap)
            {
                if (Settings.Default.EliminationType == 1)
                {
                    if (!(e.EliminationId >= 8 && e.EliminationId <= 10))
                    {
                        if ((e.FromMatchNumber1 == matchNumber) || (e.FromMatchNumber2 == matchNumber) || (e.FromMatchNumber3 == matchNumber))
                        {
                            map = e;
                            break;
                        }
                    }
                }
                else
                {
                    if (!(e.EliminationId >= 1 && e.EliminationId <= 7))
                    {
                        if ((e.FromMatchNumber1 == matchNumber) || (e.FromMatchNumber2 == matchNumber) || (e.FromMatchNumber3 == matchNumber))
                        {
                            map = e;
                            break;
                        }
                    }
                }
            }
            return map;
        }
        #endregion
        #region loadScheduleWorker ...
        /// <summary>
        /// Runs on the UI thread and applies what the worker fetched, after hiding the busy
        /// indicator. A load error is shown and the model left as it was.
        /// </summary>
        private void loadScheduleWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ScheduleDataResult result = e.Result as ScheduleDataResult;
            _messageBoxService.ShowBusy(false);
            switch (result.ResultCode)
            {
                case 1:
                    _messageBoxService.ShowError("Unable to load the current schedule", result.Exception);
                    return;
                default:
                    {
                        // Teams and, below, the qualification schedule are replaced only when the
                        // fetch returned items. The worker skips fetching teams once the model
                        // already has some.
                        if (result.TeamCollection.Count > 0)
                        {
                            _model.Teams.Clear();
                            _model.Teams.AddRange(result.TeamCollection);
                        }

                        // Cleared and refilled in place, so the same observable collection
                        // instance raises change notifications to whatever is bound to it. An
                        // empty fetch leaves the schedule empty.
                        _model.CurrentSchedule.Clear();
                        foreach (ScheduleDetailInfo item in result.ScheduleCollection)
                        {
                            _model.CurrentSchedule.Add(item);
                        }

                        // Ranks are always cleared and refilled. Below the qualification level the
                        // worker fetches none, so this is the collection left by the result
                        // object.
                        _model.Ranks.Clear();
                        foreach (TeamRankingInfo rank in result.RankCollection)
                        {
                            _model.Ranks.Add(rank);
                        }

                        if (result.QualificationSchedule.Count > 0)
                        {
                            _model.QualificationSchedule.Clear();
                            _model.QualificationSchedule.AddRange(result.QualificationSchedule);
                        }
                        // Chooses the current match from the freshly loaded rows before anything
                        // is published, because NewMatchSelectedEvent below reads CurrentMatch.
                        FindInitialMatch();

                        _model.SetCanChangeTeamNumbers(true);


                        // Only rows with a match that is neither canceled nor complete are
                        // published as the changed schedule.
                        List<ScheduleDetailInfo> list = new List<ScheduleDetailInfo>();

                        foreach (ScheduleDetailInfo detail in _model.CurrentSchedule)
                        {
                            if ((detail.Match != null) && (detail.Match.MatchStatus != "Canceled") && (detail.Match.MatchStatus != "Complete"))
                            {
                                list.Add(detail);
                            }
                        }
                        _publishService.ScheduleChanged(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel, list);

                        // Ranks are published only above the practice level, matching the
                        // condition under which the worker fetched them.
                        if (_model.CurrentEvent.ActiveTournamentLevel > (int)TournamentLevel.Practice)
                        {
                            _publishService.RankChanged(_model.CurrentEvent.EventId, _model.Ranks.ToList());
                        }

                        // Uses up the request left by a qualification commit. Uploading here sends
                        // the freshly reloaded Ranks, and clearing the flag stops later loads from
                        // uploading again.
                        if (_postRanks)
                        {
                            PostRankResults();
                            _postRanks = false;
                        }

                        // Reads CurrentMatch as set by FindInitialMatch or, when no row qualified
                        // there, as it was before the load.
                        _eventAggregator.GetEvent<NewMatchSelectedEvent>().Publish(_model.CurrentMatch.MatchNumber);
                    }
                    return;
            }
        }
        /// <summary>
        /// Runs on a worker thread and only reads storage into a ScheduleDataResult. ResultCode
        /// stays 1 unless every fetch succeeds, so a failure partway leaves the model untouched.
        /// Teams are fetched only when the model has none yet, ranks only above the practice level,
        /// and the qualification schedule only during playoffs.
        /// </summary>
        private void loadScheduleWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ScheduleDataResult result = new ScheduleDataResult();
            result.ResultCode = 1;
            try
            {
                // Get Teams
                if (_model.Teams.Count == 0)
                {
                    result.TeamCollection = _dataService.GetTeams(_model.CurrentEvent.EventId);
                }
                // Get Schedule
                result.ScheduleCollection = _dataService.GetSchedule(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel);
                // Get Ranks
                if (_model.CurrentEvent.ActiveTournamentLevel > (int)TournamentLevel.Practice)
                {
                    result.RankCollection = _dataService.GetRanks(_model.CurrentEvent.EventId);
                }
                if (_model.CurrentEvent.ActiveTournamentLevel == (int)TournamentLevel.Playoff)
                {
                    result.QualificationSchedule = _dataService.GetSchedule(_model.CurrentEvent.EventId, (int)TournamentLevel.Qualification);
                }
                result.ResultCode = 0;
            }

            catch (Exception ex)
            {
                result.Exception = ex;
            }
            e.Result = result;
        }
        #endregion
        #region AdjustSchedule() ...
        /// <summary>
        /// Adjusts the time of the matches after the current match if the current match ran 
        /// past or ahead of of its scheduled end time. Also hides the break times if they have
        /// past.
        /// </summary>
        /// <param name="currentMatch"></param>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public bool AdjustSchedule(MatchInfo currentMatch, DateTime timestamp)
        {
            int dayNumber = 0;
            bool found = false;
            bool haveLunch = false;
            DateTime lunchStartTime = DateTime.MinValue;
            DateTime lunchEndTime = DateTime.MinValue;
            TimeSpan currentMatchTime = new TimeSpan();
            DateTime endTimeOfPreviousCurrentMatch = DateTime.MinValue;
            ScheduleDetailInfo currentDetail = null;

            // First pass: records the lunch row's times, hides it once its end has passed, and
            // finds the committed match's row. It stops at the first non-lunch row after both are
            // known, so a lunch row listed later is neither read nor hidden. With several lunch
            // rows seen, the last one read wins.
            foreach (ScheduleDetailInfo detail in _model.CurrentSchedule)
            {
                // Lunch rows are recognized only by their trimmed description text.
                if (detail.Description.Trim() == "Lunch")
                {
                    lunchStartTime = detail.StartTime;
                    lunchEndTime = detail.EndTime;
                    haveLunch = true;
                    if (lunchEndTime < timestamp)
                    {
                        detail.Hide = true;
                    }
                }
                else
                {
                    if (detail.Match != null)
                    {
                        // The committed match is matched by MatchId, not by match number.
                        if (detail.Match.MatchId == currentMatch.MatchId)
                        {
                            found = true;
                            currentDetail = detail;
                        }
                    }
                    if (found)
                    {
                        if (haveLunch)
                        {
                            break;
                        }
                    }
                }
            }

            if (found)
            {
                dayNumber = currentDetail.DayNumber;
                // Example: a 10:30 to 10:37 slot committed at 10:42:35 keeps its 7-minute length
                // and becomes 10:42 to 10:49, with seconds dropped. 10:49 becomes the chain point
                // for the matches that follow.
                currentMatchTime = (currentDetail.EndTime.TimeOfDay - currentDetail.StartTime.TimeOfDay);
                // the start time is taken from the timestamp's hours and minutes,
                // and the end time is calculated from it
                currentDetail.StartTime = new DateTime(currentDetail.StartTime.Year, currentDetail.StartTime.Month, currentDetail.StartTime.Day, timestamp.TimeOfDay.Hours, timestamp.TimeOfDay.Minutes, 0);
                currentDetail.EndTime = currentDetail.StartTime.Add(currentMatchTime);
                endTimeOfPreviousCurrentMatch = currentDetail.EndTime;
            }
            else
            {
                // Returning false tells MatchCommited not to save the schedule for practice and
                // qualification commits.
                return false;
            }


            // Second pass: every other not-complete match row on the committed match's day is
            // chained after the previous one, in list order, keeping its own length. This includes
            // rows listed before the committed one. Earlier days are skipped, and the loop stops
            // at the first row of a later day, so it depends on rows being ordered by day.
            foreach (ScheduleDetailInfo detail in _model.CurrentSchedule)
            {
                if (detail.DayNumber > dayNumber)
                {
                    break;
                }
                if ((detail.DayNumber >= dayNumber) && (detail.Description.Trim() != "Lunch"))
                {
                    if (detail.ScheduleId != currentDetail.ScheduleId)
                    {
                        if (detail.Match != null)
                        {
                            // Complete matches keep their times and do not move the chain point.
                            if (detail.Match.MatchStatus.Trim() != "Complete")
                            {
                                currentMatchTime = (detail.EndTime.TimeOfDay - detail.StartTime.TimeOfDay);
                                detail.StartTime = endTimeOfPreviousCurrentMatch;
                                // A canceled match gets zero length, so the match after it starts
                                // where the canceled one would have.
                                if (detail.Match.MatchStatus.Trim() == "Canceled")
                                {
                                    detail.EndTime = detail.StartTime;
                                }
                                else
                                {
                                    detail.EndTime = detail.StartTime.Add(currentMatchTime);
                                }
                                if (haveLunch)
                                {
                                    // A match that would start or end inside lunch is pushed to
                                    // start at lunch end. Example: lunch 12:00 to 13:00 and a
                                    // 7-minute match chained to 11:57, which would end at 12:04,
                                    // so it moves to 13:00 to 13:07.
                                    if (((detail.StartTime >= lunchStartTime) && (detail.StartTime < lunchEndTime)) || ((detail.EndTime > lunchStartTime) && (detail.EndTime <= lunchEndTime)))
                                    {
                                        detail.StartTime = lunchEndTime;
                                        detail.EndTime = detail.StartTime.Add(currentMatchTime);
                                    }
                                }
                                // Later matches chain from this end time, so a lunch shift carries
                                // through the rest of the day.
                                endTimeOfPreviousCurrentMatch = detail.EndTime;
                            }
                        }
                    }
                }
            }
            return true;
        }
        #endregion
        #region CalculateRank() ...
        /// <summary>
        /// Determines the rankings for the teams of the commited match from all
        /// completed matches in the current schedule.
        /// </summary>
        /// <param name="match">
        /// The match information that was commited
        /// </param>
        public void CalculateRank(MatchInfo match)
        {
            

            // SingleOrDefault returns null when the team has no rank row yet, and a new row is
            // then added to Ranks. Two rows with the same team id make it throw.
            IEnumerable<TeamRankingInfo> ranks = from r in _model.Ranks where r.TeamId == match.RedAllianceStation1.TeamId select r;
            TeamRankingInfo rank1 = ranks.SingleOrDefault<TeamRankingInfo>();
            if (rank1 == null)
            {
                rank1 = new TeamRankingInfo();
                rank1.TeamId = match.RedAllianceStation1.TeamId;
                rank1.EventId = match.EventId;
                rank1.ResetCounts();
                _model.Ranks.Add(rank1);
            }
            
            ranks = from r in _model.Ranks where r.TeamId == match.RedAllianceStation2.TeamId select r;
            TeamRankingInfo rank2 = ranks.SingleOrDefault<TeamRankingInfo>();
            if (rank2 == null)
            {
                rank2 = new TeamRankingInfo();
                rank2.TeamId = match.RedAllianceStation2.TeamId;
                rank2.EventId = match.EventId;
                rank2.ResetCounts();
                _model.Ranks.Add(rank2);
            }
            
            ranks = from r in _model.Ranks where r.TeamId == match.RedAllianceStation3.TeamId select r;
            TeamRankingInfo rank3 = ranks.SingleOrDefault<TeamRankingInfo>();
            if (rank3 == null)
            {
                rank3 = new TeamRankingInfo();
                rank3.TeamId = match.RedAllianceStation3.TeamId;
                rank3.EventId = match.EventId;
                rank3.ResetCounts();
                _model.Ranks.Add(rank3);
            }

            ranks = from r in _model.Ranks where r.TeamId == match.BlueAllianceStation1.TeamId select r;
            TeamRankingInfo rank4 = ranks.SingleOrDefault<TeamRankingInfo>();
            if (rank4 == null)
            {
                rank4 = new TeamRankingInfo();
                rank4.TeamId = match.BlueAllianceStation1.TeamId;
                rank4.EventId = match.EventId;
                rank4.ResetCounts();
                _model.Ranks.Add(rank4);
            }
            
            ranks = from r in _model.Ranks where r.TeamId == match.BlueAllianceStation2.TeamId select r;
            TeamRankingInfo rank5 = ranks.SingleOrDefault<TeamRankingInfo>();
            if (rank5 == null)
            {
                rank5 = new TeamRankingInfo();
                rank5.TeamId = match.BlueAllianceStation2.TeamId;
                rank5.EventId = match.EventId;
                rank5.ResetCounts();
                _model.Ranks.Add(rank5);
            }

            ranks = from r in _model.Ranks where r.TeamId == match.BlueAllianceStation3.TeamId select r;
            TeamRankingInfo rank6 = ranks.SingleOrDefault<TeamRankingInfo>();
            if (rank6 == null)
            {
                rank6 = new TeamRankingInfo();
                rank6.TeamId = match.BlueAllianceStation3.TeamId;
                rank6.EventId = match.EventId;
                rank6.ResetCounts();
                _model.Ranks.Add(rank6);
            }

            // Counts are reset before accumulating because AccumulateScore only adds. Each team's
            // totals are rebuilt from every completed match in CurrentSchedule, not just the
            // committed one.
            rank1.ResetCounts();
            rank2.ResetCounts();
            rank3.ResetCounts();
            rank4.ResetCounts();
            rank5.ResetCounts();
            rank6.ResetCounts();

            AccumulateScore(_model.CurrentSchedule, rank1);
            AccumulateScore(_model.CurrentSchedule, rank2);
            AccumulateScore(_model.CurrentSchedule, rank3);
            AccumulateScore(_model.CurrentSchedule, rank4);
            AccumulateScore(_model.CurrentSchedule, rank5);
            AccumulateScore(_model.CurrentSchedule, rank6);
        }
        #endregion
        #region CalculateAllRanks() ...
        public void CalculateAllRanks(int eventId)
        {
            // Ranks are rebuilt only from the qualification schedule. Any other active level gets
            // a warning and no worker.
            if (_model.CurrentEvent.ActiveTournamentLevel != (int)TournamentLevel.Qualification)
            {
                _messageBoxService.ShowWarning("The qualification schedule is not the active schedule so the ranks can not be calculated", MessageBoxButton.OK);
                return;
            }

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(recalculateRanksBW_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(recalculateRanksBW_RunWorkerCompleted);
            _messageBoxService.ShowBusy(true);
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread. ResultCode names the stage that failed: 1 clearing ranks, 2
        /// loading or re-scoring the schedule, 3 building or saving ranks, and 0 success.
        /// </summary>
        private void recalculateRanksBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _messageBoxService.ShowBusy(false);
            // Cancelled is checked before Result is read, because BackgroundWorker throws when the
            // result of a cancelled run is read.
            if (e.Cancelled)
            {
                _messageBoxService.ShowError("The calculation was cancelled unexpectedly", new Exception("Cancelled"));
                return;
            }

            ScheduleDataResult result = e.Result as ScheduleDataResult;

            switch (result.ResultCode)
            {
                case 1:
                    _messageBoxService.ShowError("Unable to clear the ranks from the database", result.Exception);
                    return;
                case 2:
                    _messageBoxService.ShowError("Unable to load the schedule from the database", result.Exception);
                    return;
                case 3:
                    _messageBoxService.ShowError("Unable to calculate the ranks", result.Exception);
                    return;
                default:
                    
                    // Model collections are replaced only when the worker returned items, so an
                    // empty result keeps what was already shown.
                    if (result.ScheduleCollection.Count > 0)
                    {
                        _model.CurrentSchedule.Clear();
                        _model.CurrentSchedule.AddRange(result.ScheduleCollection);
                    }

                    if (result.RankCollection.Count > 0)
                    {
                        _model.Ranks.Clear();
                        _model.Ranks.AddRange(result.RankCollection);
                    }

                    _publishService.RankChanged(_model.CurrentEvent.EventId, _model.Ranks.ToList());
                    _messageBoxService.ShowMessage("Success", "The recalculation of all ranks is complete", MessageBoxButton.OK);
                    return;
            }
        }

        /// <summary>
        /// Runs on a worker thread. ResultCode is advanced before each stage, so an exception
        /// leaves the number of the stage that failed. Stored ranks are cleared first. Every
        /// completed match then has its winner recomputed and saved. Finally ranks are rebuilt from
        /// zero over the loaded schedule, saved and read back.
        /// </summary>
        private void recalculateRanksBW_DoWork(object sender, DoWorkEventArgs e)
        {
            ScheduleDataResult result = new ScheduleDataResult();
            try
            {
                result.ResultCode = 1;
                _dataService.ClearRanks(_model.CurrentEvent.EventId);
                result.ResultCode = 2;
                result.ScheduleCollection = _dataService.GetSchedule(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel);

                foreach (ScheduleDetailInfo detail in result.ScheduleCollection)
                {
                    if ((detail.Match != null) && (detail.Match.MatchStatus == "Complete"))
                    {
                        MatchInfo match = detail.Match;
                        // Points the freshly loaded score back at its match before the score is
                        // recalculated.
                        match.Score.Match = match;

                        // Move All the Penalties before recalculating the score
                        match.Score.AdjustBluePenalty = match.Score.BluePenalty;
                        match.Score.AdjustRedPenalty = match.Score.RedPenalty;

                        Score2010Info score = match.Score;
                        // The adjust fields hold the difference between the stored score and what
                        // the goal and penalty counts give. Example: RedScore 12, RedGoalCount 10,
                        // RedPenaltyCount 1 give AdjustRedScore 3, and the warning below is logged
                        // for that match.
                        score.AdjustRedScore = (score.RedScore - score.RedGoalCount) + score.RedPenaltyCount;
                        score.AdjustBlueScore = (score.BlueScore - score.BlueGoalCount) + score.BluePenaltyCount;

                        // Negative goal counts are clamped to zero only after the adjustments
                        // above were computed from them.
                        if (score.RedGoalCount < 0)
                            score.RedGoalCount = 0;

                        if (score.BlueGoalCount < 0)
                            score.BlueGoalCount = 0;

                        if (score.AdjustRedScore != 0 || score.AdjustBlueScore != 0)
                        {
                            _logger.Log("Match " + match.MatchNumber + " had an adjusted score recalculated", Category.Warn, Priority.High);
                        }
                        // The winner is recomputed from the prepared score, and the match is saved
                        // one at a time under the active level.
                        match.Score.CalculateWinner();
                        _dataService.SaveMatch(_model.CurrentEvent.EventId, _model.CurrentEvent.ActiveTournamentLevel, match);
                    }
                }

                result.ResultCode = 3;
                IEnumerable<TeamRankingInfo> ranks;
                // Creates a rank row for each team that played in a completed match, reusing any
                // row already in RankCollection for that team. SingleOrDefault throws if two rows
                // share a team id.
                foreach (ScheduleDetailInfo detail in result.ScheduleCollection)
                {
                    if ((detail.Match != null) && (detail.Match.MatchStatus == "Complete"))
                    {
                        MatchInfo match = detail.Match;

                        ranks = from r in result.RankCollection where r.TeamId == match.RedAllianceStation1.TeamId select r;
                        TeamRankingInfo rank1 = ranks.SingleOrDefault<TeamRankingInfo>();
                        if (rank1 == null)
                        {
                            rank1 = new TeamRankingInfo();
                            rank1.TeamId = match.RedAllianceStation1.TeamId;
                            rank1.EventId = match.EventId;
                            rank1.ResetCounts();
                            result.RankCollection.Add(rank1);
                        }

                        ranks = from r in result.RankCollection where r.TeamId == match.RedAllianceStation2.TeamId select r;
                        TeamRankingInfo rank2 = ranks.SingleOrDefault<TeamRankingInfo>();
                        if (rank2 == null)
                        {
                            rank2 = new TeamRankingInfo();
                            rank2.TeamId = match.RedAllianceStation2.TeamId;
                            rank2.EventId = match.EventId;
                            rank2.ResetCounts();
                            result.RankCollection.Add(rank2);
                        }

                        ranks = from r in result.RankCollection where r.TeamId == match.RedAllianceStation3.TeamId select r;
                        TeamRankingInfo rank3 = ranks.SingleOrDefault<TeamRankingInfo>();
                        if (rank3 == null)
                        {
                            rank3 = new TeamRankingInfo();
                            rank3.TeamId = match.RedAllianceStation3.TeamId;
                            rank3.EventId = match.EventId;
                            rank3.ResetCounts();
                            result.RankCollection.Add(rank3);
                        }

                        ranks = from r in result.RankCollection where r.TeamId == match.BlueAllianceStation1.TeamId select r;
                        TeamRankingInfo rank4 = ranks.SingleOrDefault<TeamRankingInfo>();
                        if (rank4 == null)
                        {
                            rank4 = new TeamRankingInfo();
                            rank4.TeamId = match.BlueAllianceStation1.TeamId;
                            rank4.EventId = match.EventId;
                            rank4.ResetCounts();
                            result.RankCollection.Add(rank4);
                        }

                        ranks = from r in result.RankCollection where r.TeamId == match.BlueAllianceStation2.TeamId select r;
                        TeamRankingInfo rank5 = ranks.SingleOrDefault<TeamRankingInfo>();
                        if (rank5 == null)
                        {
                            rank5 = new TeamRankingInfo();
                            rank5.TeamId = match.BlueAllianceStation2.TeamId;
                            rank5.EventId = match.EventId;
                            rank5.ResetCounts();
                            result.RankCollection.Add(rank5);
                        }

                        ranks = from r in result.RankCollection where r.TeamId == match.BlueAllianceStation3.TeamId select r;
                        TeamRankingInfo rank6 = ranks.SingleOrDefault<TeamRankingInfo>();
                        if (rank6 == null)
                        {
                            rank6 = new TeamRankingInfo();
                            rank6.TeamId = match.BlueAllianceStation3.TeamId;
                            rank6.EventId = match.EventId;
                            rank6.ResetCounts();
                            result.RankCollection.Add(rank6);
                        }
                    }
                }

                // Each new row had ResetCounts called, and AccumulateScore only adds, so the
                // totals cover completed matches of the loaded schedule alone.
                foreach (TeamRankingInfo rank in result.RankCollection)
                {
                    AccumulateScore(result.ScheduleCollection, rank);
                }
                // The saved ranks are replaced by a fresh read, so the model receives the ranks as
                // storage now holds them.
                _dataService.SaveRanks(_model.CurrentEvent.EventId, result.RankCollection);
                result.RankCollection.Clear();
                result.RankCollection = _dataService.GetRanks(_model.CurrentEvent.EventId);
                result.ResultCode = 0;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            e.Result = result;
        }
        #endregion

        /// <summary>
        /// Only switch number 6 during the playoff level rebuilds the bracket from CurrentSchedule
        /// and publishes it. Every other switch number, and switch 6 at other levels, is ignored.
        /// </summary>
        public void VideoSwitched(VideoSwitchInfo switchInfo)
        {
            switch (switchInfo.SwitchNumber)
            {
                case 6:
                    if (_model.CurrentEvent.ActiveTournamentLevel == (int)TournamentLevel.Playoff)
                    {
                        FillBracket(_model.Bracket, _model.CurrentSchedule);
                        _publishService.BracketUpdated(_model.CurrentEvent.EventId, _model.Bracket);

                    }
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Private Function(s) ...
        /// <summary>
        /// Selects the first NotStarted match in schedule order. When there is none, the last row
        /// is selected if it has a match. Otherwise CurrentMatch and the view selection keep their
        /// previous values, and no screen update is published.
        /// </summary>
        private void FindInitialMatch()
        {
            bool found = false;
            foreach (ScheduleDetailInfo detail in _model.CurrentSchedule)
            {
                if (detail.Match != null && detail.Match.MatchStatus == "NotStarted")
                {
                    _model.CurrentMatch = detail.Match;
                    _view.SelectedItem(detail);
                    _eventAggregator.GetEvent<UpdateFCUIScreenEvent>().Publish(0);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                if (_model.CurrentSchedule.Count > 0 && ((_model.CurrentSchedule[_model.CurrentSchedule.Count - 1].Match != null)))
                {
                    _model.CurrentMatch = _model.CurrentSchedule[_model.CurrentSchedule.Count - 1].Match;

                    _view.SelectedItem(_model.CurrentSchedule[_model.CurrentSchedule.Count - 1]);
                    _eventAggregator.GetEvent<UpdateFCUIScreenEvent>().Publish(0);
                }
            }
        }
        /// <summary>
        /// Adds one team's results from every Complete match in the schedule into teamRanking
        /// without resetting it first. The six station blocks differ only by alliance. A station
        /// counts only when neither disqualified nor a surrogate. It then adds its coopertition and
        /// seeding scores, its alliance bonus as hanging points, one match played, a possible new
        /// MaxPoint from the alliance final score, and a win, loss or tie.
        /// </summary>
        private void AccumulateScore(ObservableCollection<ScheduleDetailInfo> schedule, TeamRankingInfo teamRanking)
        {
            foreach (ScheduleDetailInfo detail in schedule)
            {
                if (detail.Match != null)
                {
                    if (detail.Match.MatchStatus == "Complete")
                    {
                        //Red Alliance Processing - Station  1
                        if (detail.Match.RedAllianceStation1.TeamId == teamRanking.TeamId)
                        {
                            // Example: team on red station 1, RedFinalScore 40, previous MaxPoint
                            // 35, Winner "Red", so MatchesPlayed rises by 1, MaxPoint becomes 40
                            // and Wins rises by 1. The same match played as a surrogate adds
                            // nothing.
                            if (!detail.Match.RedAllianceStation1.IsDisqualified && !detail.Match.RedAllianceStation1.IsSurrogate)
                            {
                                teamRanking.CoopertitionScore = teamRanking.CoopertitionScore + detail.Match.RedAllianceStation1.CoopertitionScore;
                                teamRanking.SeedingScore = teamRanking.SeedingScore + detail.Match.RedAllianceStation1.SeedingScore;
                                teamRanking.HangingPoints = teamRanking.HangingPoints + detail.Match.Score.RedBonusScore;
                                teamRanking.MatchesPlayed = teamRanking.MatchesPlayed + 1;

                                if (teamRanking.MaxPoint < detail.Match.Score.RedFinalScore)
                                {
                                    teamRanking.MaxPoint = detail.Match.Score.RedFinalScore;
                                }

                                // A Winner other than "Red", "Blue" or "Tie" still counts as a
                                // match played but adds no win, loss or tie.
                                if (detail.Match.Score.Winner.Trim() == "Red")
                                {
                                    teamRanking.Wins = teamRanking.Wins + 1;
                                }
                                else
                                {
                                    if (detail.Match.Score.Winner.Trim() == "Blue")
                                    {
                                        teamRanking.Losses = teamRanking.Losses + 1;
                                    }
                                    else
                                    {
                                        if (detail.Match.Score.Winner.Trim() == "Tie")
                                        {
                                            teamRanking.Ties = teamRanking.Ties + 1;
                                        }
                                    }
                                }
                            }
                            // Counted outside the check above, so a disqualified station adds no
                            // score or match played but still adds one to Disqualified, even as a
                            // surrogate.
                            if (detail.Match.RedAllianceStation1.IsDisqualified)
                            {
                                teamRanking.Disqualified = teamRanking.Disqualified + 1;
                            }
                        }
                        //Red Alliance Processing - Station  2
                        if (detail.Match.RedAllianceStation2.TeamId == teamRanking.TeamId)
                        {
                            if (!detail.Match.RedAllianceStation2.IsDisqualified && !detail.Match.RedAllianceStation2.IsSurrogate)
                            {
                                teamRanking.CoopertitionScore = teamRanking.CoopertitionScore + detail.Match.RedAllianceStation2.CoopertitionScore;
                                teamRanking.SeedingScore = teamRanking.SeedingScore + detail.Match.RedAllianceStation2.SeedingScore;
                                teamRanking.HangingPoints = teamRanking.HangingPoints + detail.Match.Score.RedBonusScore;
                                teamRanking.MatchesPlayed = teamRanking.MatchesPlayed + 1;

                                if (teamRanking.MaxPoint < detail.Match.Score.RedFinalScore)
                                {
                                    teamRanking.MaxPoint = detail.Match.Score.RedFinalScore;
                                }

                                if (detail.Match.Score.Winner.Trim() == "Red")
                                {
                                    teamRanking.Wins = teamRanking.Wins + 1;
                                }
                                else
                                {
                                    if (detail.Match.Score.Winner.Trim() == "Blue")
                                    {
                                        teamRanking.Losses = teamRanking.Losses + 1;
                                    }
                                    else
                                    {
                                        if (detail.Match.Score.Winner.Trim() == "Tie")
                                        {
                                            teamRanking.Ties = teamRanking.Ties + 1;
                                        }
                                    }
                                }
                            }
                            if (detail.Match.RedAllianceStation2.IsDisqualified)
                            {
                                teamRanking.Disqualified = teamRanking.Disqualified + 1;
                            }
                        }
                        //Red Alliance Processing - Station  3
                        if (detail.Match.RedAllianceStation3.TeamId == teamRanking.TeamId)
                        {
                            if (!detail.Match.RedAllianceStation3.IsDisqualified && !detail.Match.RedAllianceStation3.IsSurrogate)
                            {
                                teamRanking.CoopertitionScore = teamRanking.CoopertitionScore + detail.Match.RedAllianceStation3.CoopertitionScore;
                                teamRanking.SeedingScore = teamRanking.SeedingScore + detail.Match.RedAllianceStation3.SeedingScore;
                                teamRanking.HangingPoints = teamRanking.HangingPoints + detail.Match.Score.RedBonusScore;
                                teamRanking.MatchesPlayed = teamRanking.MatchesPlayed + 1;

                                if (teamRanking.MaxPoint < detail.Match.Score.RedFinalScore)
                                {
                                    teamRanking.MaxPoint = detail.Match.Score.RedFinalScore;
                                }

                                if (detail.Match.Score.Winner.Trim() == "Red")
                                {
                                    teamRanking.Wins = teamRanking.Wins + 1;
                                }
                                else
                                {
                                    if (detail.Match.Score.Winner.Trim() == "Blue")
                                    {
                                        teamRanking.Losses = teamRanking.Losses + 1;
                                    }
                                    else
                                    {
                                        if (detail.Match.Score.Winner.Trim() == "Tie")
                                        {
                                            teamRanking.Ties = teamRanking.Ties + 1;
                                        }
                                    }
                                }
                            }
                            if (detail.Match.RedAllianceStation3.IsDisqualified)
                            {
                                teamRanking.Disqualified = teamRanking.Disqualified + 1;
                            }
                        }
                        //Blue Alliance Processing - Station  1
                        if (detail.Match.BlueAllianceStation1.TeamId == teamRanking.TeamId)
                        {
                            // Blue stations mirror the red ones using blue scores, with Winner
                            // "Blue" counted as a win and "Red" as a loss.
                            if (!detail.Match.BlueAllianceStation1.IsDisqualified && !detail.Match.BlueAllianceStation1.IsSurrogate)
                            {
                                teamRanking.CoopertitionScore = teamRanking.CoopertitionScore + detail.Match.BlueAllianceStation1.CoopertitionScore;
                                teamRanking.SeedingScore = teamRanking.SeedingScore + detail.Match.BlueAllianceStation1.SeedingScore;
                                teamRanking.HangingPoints = teamRanking.HangingPoints + detail.Match.Score.BlueBonusScore;
                                teamRanking.MatchesPlayed = teamRanking.MatchesPlayed + 1;

                                if (teamRanking.MaxPoint < detail.Match.Score.BlueFinalScore)
                                {
                                    teamRanking.MaxPoint = detail.Match.Score.BlueFinalScore;
                                }

                                if (detail.Match.Score.Winner.Trim() == "Red")
                                {
                                    teamRanking.Losses = teamRanking.Losses + 1;
                                }
                                else
                                {
                                    if (detail.Match.Score.Winner.Trim() == "Blue")
                                    {
                                        teamRanking.Wins = teamRanking.Wins + 1;
                                    }
                                    else
                                    {
                                        if (detail.Match.Score.Winner.Trim() == "Tie")
                                        {
                                            teamRanking.Ties = teamRanking.Ties + 1;
                                        }
                                    }
                                }
                            }
                            if (detail.Match.BlueAllianceStation1.IsDisqualified)
                            {
                                teamRanking.Disqualified = teamRanking.Disqualified + 1;
                            }
                        }
                        //Blue Alliance Processing - Station  2
                        if (detail.Match.BlueAllianceStation2.TeamId == teamRanking.TeamId)
                        {
                            if (!detail.Match.BlueAllianceStation2.IsDisqualified && !detail.Match.BlueAllianceStation2.IsSurrogate)
                            {
                                teamRanking.CoopertitionScore = teamRanking.CoopertitionScore + detail.Match.BlueAllianceStation2.CoopertitionScore;
                                teamRanking.SeedingScore = teamRanking.SeedingScore + detail.Match.BlueAllianceStation2.SeedingScore;
                                teamRanking.HangingPoints = teamRanking.HangingPoints + detail.Match.Score.BlueBonusScore;
                                teamRanking.MatchesPlayed = teamRanking.MatchesPlayed + 1;

                                if (teamRanking.MaxPoint < detail.Match.Score.BlueFinalScore)
                                {
                                    teamRanking.MaxPoint = detail.Match.Score.BlueFinalScore;
                                }

                                if (detail.Match.Score.Winner.Trim() == "Red")
                                {
                                    teamRanking.Losses = teamRanking.Losses + 1;
                                }
                                else
                                {
                                    if (detail.Match.Score.Winner.Trim() == "Blue")
                                    {
                                        teamRanking.Wins = teamRanking.Wins + 1;
                                    }
                                    else
                                    {
                                        if (detail.Match.Score.Winner.Trim() == "Tie")
                                        {
                                            teamRanking.Ties = teamRanking.Ties + 1;
                                        }
                                    }
                                }
                            }
                            if (detail.Match.BlueAllianceStation2.IsDisqualified)
                            {
                                teamRanking.Disqualified = teamRanking.Disqualified + 1;
                            }
                        }
                        //Blue Alliance Processing - Station  3
                        if (detail.Match.BlueAllianceStation3.TeamId == teamRanking.TeamId)
                        {
                            if (!detail.Match.BlueAllianceStation3.IsDisqualified && !detail.Match.BlueAllianceStation3.IsSurrogate)
                            {
                                teamRanking.CoopertitionScore = teamRanking.CoopertitionScore + detail.Match.BlueAllianceStation3.CoopertitionScore;
                                teamRanking.SeedingScore = teamRanking.SeedingScore + detail.Match.BlueAllianceStation3.SeedingScore;
                                teamRanking.HangingPoints = teamRanking.HangingPoints + detail.Match.Score.BlueBonusScore;
                                teamRanking.MatchesPlayed = teamRanking.MatchesPlayed + 1;

                                if (teamRanking.MaxPoint < detail.Match.Score.BlueFinalScore)
                                {
                                    teamRanking.MaxPoint = detail.Match.Score.BlueFinalScore;
                                }

                                if (detail.Match.Score.Winner.Trim() == "Red")
                                {
                                    teamRanking.Losses = teamRanking.Losses + 1;
                                }
                                else
                                {
                                    if (detail.Match.Score.Winner.Trim() == "Blue")
                                    {
                                        teamRanking.Wins = teamRanking.Wins + 1;
                                    }
                                    else
                                    {
                                        if (detail.Match.Score.Winner.Trim() == "Tie")
                                        {
                                            teamRanking.Ties = teamRanking.Ties + 1;
                                        }
                                    }
                                }
                            }
                            if (detail.Match.BlueAllianceStation3.IsDisqualified)
                            {
                                teamRanking.Disqualified = teamRanking.Disqualified + 1;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region SetTeamsWPAKeyIsValid ...
        /// <summary>
        /// Collects the teams in this match whose WpaKeyIsValid flag had to be switched on, and
        /// saves only those. A match where every team is already valid or bypassed triggers no
        /// save.
        /// </summary>
        private void SetTeamsWPAKeyIsValid(MatchInfo matchInfo)
        {
            ObservableCollection<TeamInfo> teams = new ObservableCollection<TeamInfo>();
            
            AddTeam(matchInfo.RedAllianceStation1 , teams);
            AddTeam(matchInfo.RedAllianceStation2, teams);
            AddTeam(matchInfo.RedAllianceStation3, teams);
            AddTeam(matchInfo.BlueAllianceStation1, teams);
            AddTeam(matchInfo.BlueAllianceStation2, teams);
            AddTeam(matchInfo.BlueAllianceStation3, teams);

            // if any changes update the database
            if (teams.Count > 0)
            {
                _dataService.SaveTeams(-99, teams);
                // reset clean flag
                foreach (TeamInfo t in teams)
                {
                    // Dirty flags are cleared only after SaveTeams returns, so a throwing save
                    // leaves the changed teams dirty.
                    t.MarkClean();
                }
            }


        }
        #endregion
        #region AddTeam ...
        /// <summary>
        /// Adds the model's team for this station only when the station is not bypassed and the
        /// team's flag is still false. The flag is set before the add, so a team appearing at two
        /// stations is added once. SingleOrDefault throws if the model holds two entries with the
        /// same team id.
        /// </summary>
        private void AddTeam(StationInfo station, ObservableCollection<TeamInfo> teams)
        {
            var matchTeam = _model.Teams.Where(t => t.TeamId == station.TeamId && station.IsBypassed == false && t.WpaKeyIsValid == false).SingleOrDefault();

            if (matchTeam != null)
            {
                matchTeam.WpaKeyIsValid = true;
                teams.Add(matchTeam);
            }
        }
        #endregion
    }

}
