using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Autofac;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Regions;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.EventWizard.Module.Services;
using RALVIDOR.EventWizard.Module.ViewModels;
using RALVIDOR.EventWizard.Module.Views;

namespace RALVIDOR.EventWizard.Module.Controllers
{
    /// <summary>
    /// Main controller of the event wizard: opens the wizard into the shell's main region, and
    /// carries out the work the step view models hand to it (event database, WPA keys, schedules,
    /// match maker, awards, district points, archive and upload).
    /// </summary>
    public class EventWizardController : IEventWizardController
    {
        private readonly ISystemBaseDataService systemService;
        private readonly IEventWizardDataService dataService;
        private readonly ISettingsWithNotifyDataService settingsService;
        private readonly IEventWizardStepController stepController;
        private readonly IEventWizardGameGenericController gameGenericController;
        private readonly IMatchMakerService matchMakerService;
        private readonly IBackupService backupService;
        private readonly IInfrastructureHubClient hubClient;
        private readonly IMessageBoxService messageBox;
        private readonly IPromptBoxService promptBox;
        private readonly IRegionManager regionManager;
        private readonly Func<FieldTypes, Uri, IRankingsDataService> rankingsServiceFactory;
        private readonly Func<FieldTypes, Uri, IMatchDataService> matchServiceFactory;
        private readonly ILogger logger;
        private readonly ILifetimeScope parentScope;
        private ILifetimeScope childScope;
        private readonly DelegateCommand createEventDbCommand;
        private readonly DelegateCommand dataDownloadCommand;

        public EventWizardController(ISystemBaseDataService systemServiceParam,
            IEventWizardDataService dataServiceParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IEventWizardStepController stepControllerParam,
            IEventWizardGameGenericController gameGenericControllerParam,
            IMatchMakerService matchMakerServiceParam,
            IBackupService backupServiceParam,
            IInfrastructureHubClient hubClientParam,
            IMessageBoxService messageBoxParam,
            IPromptBoxService promptBoxParam,
            IRegionManager regionManagerParam,
            Func<FieldTypes, Uri, IRankingsDataService> rankingsServiceFactoryParam,
            Func<FieldTypes, Uri, IMatchDataService> matchServiceFactoryParam,
            ILogger<EventWizardController> loggerParam,
            ILifetimeScope scopeParam)
        {
            systemService = systemServiceParam;
            dataService = dataServiceParam;
            settingsService = settingsServiceParam;
            stepController = stepControllerParam;
            gameGenericController = gameGenericControllerParam;
            matchMakerService = matchMakerServiceParam;
            backupService = backupServiceParam;
            hubClient = hubClientParam;
            messageBox = messageBoxParam;
            promptBox = promptBoxParam;
            regionManager = regionManagerParam;
            rankingsServiceFactory = rankingsServiceFactoryParam;
            matchServiceFactory = matchServiceFactoryParam;
            logger = loggerParam;
            parentScope = scopeParam;

            gameGenericController.EventWizardController = this;

            createEventDbCommand = new DelegateCommand(OnCreateEventDb, CanCreateEventDb);
            dataDownloadCommand = new DelegateCommand(OnDataDownload);
        }

        #region IController

        public void Initialize()
        {
        }

        /// <summary>
        /// Takes the wizard out of the main region; the next OnOpenEventWizard adds it again.
        /// </summary>
        public void Close()
        {
            if (regionManager.Regions.ContainsRegionWithName("MainRegion"))
            {
                IRegion mainRegion = regionManager.Regions["MainRegion"];
                object view = mainRegion.GetView(typeof(WizardNavigation).FullName);
                if (view != null)
                {
                    mainRegion.Remove(view);
                }
            }
        }

        #endregion

        public ILifetimeScope ChildScope
        {
            get
            {
                if (childScope == null)
                {
                    childScope = parentScope.BeginLifetimeScope();
                }
                return childScope;
            }
        }

        #region Open

        /// <summary>
        /// Puts the navigation view into the main region, shows it, then opens the step saved in
        /// the settings.
        /// </summary>
        public void OnOpenEventWizard()
        {
            logger.LogInformation("EventWizard Open");

            stepController.OnOpenEventWizardStep();

            IRegion mainRegion = regionManager.Regions["MainRegion"];
            object view = mainRegion.GetView(typeof(WizardNavigation).FullName);
            mainRegion.Activate(view);

            LinkedList<WizardInfo> steps = ((WizardNavigationViewModel)((FrameworkElement)view).DataContext).WizardSteps;
            stepController.ActivateStepView(steps.ElementAt(CurrentlySelectedStepIndex()).Step);
        }

        /// <summary>
        /// The saved zero-based step, or the first step when the saved value lies outside the list.
        /// </summary>
        public int CurrentlySelectedStepIndex()
        {
            int index = settingsService.CurrentWizardStep;
            int count = stepController.InitializeWizardSteps().Count;
            return (index >= 0 && index < count) ? index : 0;
        }

        #endregion

        #region Event and database

        public ICommand CreateEventDbCommand => createEventDbCommand;

        private bool CanCreateEventDb()
        {
            return systemService.CurrentlyActiveEvent;
        }

        /// <summary>
        /// Creates the active event's database, or brings its participants up to date when it
        /// exists already.
        /// </summary>
        private void OnCreateEventDb()
        {
            messageBox.ShowBusy(true);
            try
            {
                if (dataService.CurrentlyActiveEventDbExists)
                {
                    dataService.CurrentlyActiveEventDbUpdateParticipants();
                }
                else
                {
                    dataService.CurrentlyActiveEventDbCreate();
                }
                hubClient.CurrentlyActiveEventDbCreated();
                messageBox.ShowBusy(false);
                messageBox.ShowSuccess("Event Database", "Event database for " + systemService.CurrentlyActiveEventName + " is ready.");
            }
            catch (Exception ex)
            {
                messageBox.ShowBusy(false);
                logger.LogError(ex, "Event database creation failed");
                messageBox.ShowError("Event Database Creation Failed", ex);
            }
            createEventDbCommand.RaiseCanExecuteChanged();
        }

        public bool CreateEvent_CheckPin(Guid RALVIDOREventId, bool hqPwd = false)
        {
            return promptBox.Prompt(PromptBoxTypes.EventPIN, dataService.GetEventCreatePin(RALVIDOREventId), hqPwd ? settingsService.SettingsPassword : null);
        }

        public void OnClearCurentlyActiveEvent()
        {
            systemService.CurrentlyActiveRALVIDOREventId = Guid.Empty;
            createEventDbCommand.RaiseCanExecuteChanged();
        }

        public Guid CurrentlyActiveRALVIDOREventId()
        {
            return systemService.CurrentlyActiveRALVIDOREventId;
        }

        public bool CurrentlyEventIsDistrictEvent => systemService.CurrentlyActiveIsDistrictEvent;

        #endregion

        #region Downloads (the off-season version has nothing to download)

        public ICommand DataDownloadCommand => dataDownloadCommand;

        private void OnDataDownload()
        {
            messageBox.ShowMessage("Option Unavailable", "RALVIDOR Off-Season includes all registered SELVIBEX Teams upon installation, and no additional data is available to download.", MessageBoxButton.OK);
        }

        public DateTime? TimeOfLastDataDownloadAzure => settingsService.TimeOfLastDataDownload;

        public bool OnAwardAssignmentJudgesDataDownload(out AzureSyncTaskResult taskResult)
        {
            taskResult = new AzureSyncTaskResult(AzureSyncResultType.Disabled) { Message = "There are no awards to download in the Off-Season Version" };
            return false;
        }

        #endregion

        #region WPA keys

        public void OnGenerateWPAKeys()
        {
            dataService.GenerateMissingWPAKeys();
        }

        public void OnClearWPAKeys()
        {
            dataService.ClearWPAKeys();
        }

        /// <summary>
        /// Writes one "team number,key" line per team.
        /// </summary>
        public void OnExportWPAKeys(string exportFilePath)
        {
            File.WriteAllLines(exportFilePath, dataService.GetAllWPAKeys().OrderBy(x => x.TeamNumber).Select(x => x.TeamNumber + "," + x.WPAKey));
        }

        #endregion

        #region Schedules

        /// <summary>
        /// Playoffs need the bracket's match count; the other levels need enough matches of six
        /// teams for every team to play matchesPerTeam times.
        /// </summary>
        public int CalculateTotalNumberOfMatchesRequired(int numberOfTeams, int matchesPerTeam, TournamentLevel tourneyLevel, int? numberOfAlliances = null)
        {
            if (tourneyLevel == TournamentLevel.Playoff)
            {
                PlayoffSizeTypes size = numberOfAlliances.HasValue ? (PlayoffSizeTypes)numberOfAlliances.Value : systemService.CurrentlyActiveNumberOfAlliances;
                return RALVIDORStaticValues.NumberOfPlayoffMatches(size);
            }

            return (numberOfTeams * matchesPerTeam + MatchMakerService.TeamsPerMatch - 1) / MatchMakerService.TeamsPerMatch;
        }

        /// <summary>
        /// The event must be the active one with a database, its schedule days must hold exactly
        /// the matches the level needs, and the game must allow generation.
        /// </summary>
        public bool VerifyReadyForGenerateSchedule(Guid RALVIDOREventId, Guid RALVIDORScheduleParameterId, TournamentLevel tourneyLevel, int? numberOfAlliances = null)
        {
            if (RALVIDOREventId != systemService.CurrentlyActiveRALVIDOREventId || !dataService.CurrentlyActiveEventDbExists)
            {
                messageBox.ShowWarning("The event is not the currently active event, or its database does not exist.", MessageBoxButton.OK);
                return false;
            }

            List<ScheduleParameterDaysEventWizard> days = dataService.GetScheduleDays(RALVIDORScheduleParameterId);
            int needed = CalculateTotalNumberOfMatchesRequired(dataService.GetEventTeamsCount(), dataService.GetScheduleParameterMatchesPerTeam(RALVIDORScheduleParameterId), tourneyLevel, numberOfAlliances);
            if (days.Count == 0 || days.Sum(x => x.HowManyMatches) != needed)
            {
                messageBox.ShowWarning("The schedule days must hold " + needed + " matches.", MessageBoxButton.OK);
                return false;
            }

            if (!gameGenericController.CanGenerateMatchSchedule)
            {
                messageBox.ShowWarning("The game does not allow a schedule to be generated now.", MessageBoxButton.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the game's schedule generation in the background; when it ends the Schedule step
        /// shows the new schedule and the hub tells the other programs.
        /// </summary>
        public void OnGenerateMatchSchedule(Guid RALVIDORScheduleParameterId, TournamentLevel tourneyLevel)
        {
            messageBox.ShowBusy(true);
            var worker = new BackgroundWorker();
            worker.DoWork += gameGenericController.generateMatchScheduleWorker_DoWork;
            worker.RunWorkerCompleted += (s, e) =>
            {
                messageBox.ShowBusy(false);
                if (e.Error != null)
                {
                    logger.LogError(e.Error, "Schedule generation failed");
                    messageBox.ShowError("Schedule Generation Failed", e.Error);
                    return;
                }

                var viewModel = StepViewModel<ScheduleViewModel>(typeof(Views.Schedule));
                if (viewModel != null && viewModel.TourneyLevel == tourneyLevel)
                {
                    viewModel.CurrentSchedule = dataService.ViewSchedule(tourneyLevel);
                }
                hubClient.ScheduleChanged(true);
            };
            worker.RunWorkerAsync(new Tuple<Guid, TournamentLevel>(RALVIDORScheduleParameterId, tourneyLevel));
        }

        public int GetMatchMakerTimeEstimate(List<Team> allEventTeams, int matchesPerTeam, bool undersizedTournament)
        {
            return matchMakerService.RunMatchMakerTimeEstimate(MatchMakerTypes.MatchMaker_14, allEventTeams, matchesPerTeam, undersizedTournament);
        }

        /// <summary>
        /// Runs the match maker in the background and puts its teams into the level's scheduled
        /// matches.
        /// </summary>
        public void RunMatchMakerFillInSchedule(List<Team> allEventTeams, int matchesPerTeam, Guid RALVIDORScheduleDetailId, Guid RALVIDOREventId, TournamentLevel tourneyLevel, List<int> breakBeforeMatchNumbers, bool undersizedTournament)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                List<MatchMakerResult> results = matchMakerService.RunMatchMaker(MatchMakerTypes.MatchMaker_14, allEventTeams, matchesPerTeam, breakBeforeMatchNumbers, undersizedTournament);
                FillInSchedule(results, RALVIDOREventId, tourneyLevel);
            };
            worker.RunWorkerCompleted += (s, e) => OnFillInScheduleCompleted(e.Error, tourneyLevel);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Reads a match maker output file: one match per line, the match number followed by the
        /// six team numbers Red1 Red2 Red3 Blue1 Blue2 Blue3, each optionally followed by a 0/1
        /// surrogate flag.
        /// </summary>
        public void ProcessImportFillInSchedule(string importFilePath, List<Team> allEventTeams, int matchesPerTeam, Guid RALVIDORScheduleDetailId, Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            var results = new List<MatchMakerResult>();
            foreach (string line in File.ReadAllLines(importFilePath))
            {
                string[] fields = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0 || !int.TryParse(fields[0], out int matchNumber))
                {
                    continue;
                }

                bool withFlags = fields.Length >= 13;
                if (fields.Length < 7)
                {
                    throw new RALVIDORException("Match " + matchNumber + " does not name six teams.");
                }

                var ids = new Guid[MatchMakerService.TeamsPerMatch];
                var surrogates = new bool[MatchMakerService.TeamsPerMatch];
                for (int i = 0; i < MatchMakerService.TeamsPerMatch; i++)
                {
                    int teamNumber = int.Parse(fields[withFlags ? 1 + 2 * i : 1 + i]);
                    Team team = allEventTeams.FirstOrDefault(t => t.TeamNumber == teamNumber);
                    if (team == null)
                    {
                        throw new RALVIDORException("Team " + teamNumber + " in match " + matchNumber + " is not competing at this event.");
                    }
                    ids[i] = team.RALVIDORTeamId;
                    surrogates[i] = withFlags && fields[2 + 2 * i] == "1";
                }

                results.Add(new MatchMakerResult
                {
                    MatchNumber = matchNumber,
                    Red1RALVIDORTeamId = ids[0], Red1IsSurrogate = surrogates[0],
                    Red2RALVIDORTeamId = ids[1], Red2IsSurrogate = surrogates[1],
                    Red3RALVIDORTeamId = ids[2], Red3IsSurrogate = surrogates[2],
                    Blue1RALVIDORTeamId = ids[3], Blue1IsSurrogate = surrogates[3],
                    Blue2RALVIDORTeamId = ids[4], Blue2IsSurrogate = surrogates[4],
                    Blue3RALVIDORTeamId = ids[5], Blue3IsSurrogate = surrogates[5]
                });
            }

            FillInSchedule(results, RALVIDOREventId, tourneyLevel);
            OnFillInScheduleCompleted(null, tourneyLevel);
        }

        /// <summary>
        /// Replaces the stations of the level's scheduled matches with the given line-ups, one for
        /// each scheduled match.
        /// </summary>
        private void FillInSchedule(List<MatchMakerResult> results, Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            Dictionary<int, ScheduleDetail> details = dataService.ScheduleDetail(tourneyLevel).ToDictionary(x => x.MatchNumber);
            if (results.Count != details.Count)
            {
                throw new RALVIDORException("The " + tourneyLevel + " schedule has " + details.Count + " matches, but " + results.Count + " line-ups were given.");
            }
            var stations = new List<ScheduleStation>();
            DateTime now = DateTime.Now;

            foreach (MatchMakerResult result in results)
            {
                if (!details.TryGetValue(result.MatchNumber, out ScheduleDetail detail))
                {
                    throw new RALVIDORException("Match " + result.MatchNumber + " is not in the " + tourneyLevel + " schedule.");
                }

                void Add(AllianceType alliance, StationType station, Guid teamId, bool surrogate) =>
                    stations.Add(new ScheduleStation
                    {
                        RALVIDORScheduleDetailId = detail.RALVIDORScheduleDetailId,
                        RALVIDOREventId = RALVIDOREventId,
                        Alliance = alliance,
                        Station = station,
                        RALVIDORTeamId = teamId,
                        IsSurrogate = surrogate,
                        CreatedOn = now,
                        CreatedBy = "MatchMaker",
                        ModifiedOn = now,
                        ModifiedBy = "MatchMaker"
                    });

                Add(AllianceType.Red, StationType.Station1, result.Red1RALVIDORTeamId, result.Red1IsSurrogate);
                Add(AllianceType.Red, StationType.Station2, result.Red2RALVIDORTeamId, result.Red2IsSurrogate);
                Add(AllianceType.Red, StationType.Station3, result.Red3RALVIDORTeamId, result.Red3IsSurrogate);
                Add(AllianceType.Blue, StationType.Station1, result.Blue1RALVIDORTeamId, result.Blue1IsSurrogate);
                Add(AllianceType.Blue, StationType.Station2, result.Blue2RALVIDORTeamId, result.Blue2IsSurrogate);
                Add(AllianceType.Blue, StationType.Station3, result.Blue3RALVIDORTeamId, result.Blue3IsSurrogate);
            }

            dataService.RemoveStationsInsertMatchMakerAssignments(tourneyLevel, stations);
        }

        private void OnFillInScheduleCompleted(Exception error, TournamentLevel tourneyLevel)
        {
            var viewModel = StepViewModel<MatchMakerViewModel>(typeof(MatchMaker));
            if (viewModel != null && viewModel.TourneyLevel == tourneyLevel)
            {
                viewModel.CurrentSchedule = dataService.ViewSchedule(tourneyLevel);
                viewModel.CurrentScheduleStatistics = dataService.GetMatchMakerScheduleStatistics(tourneyLevel);
                viewModel.MatchMakerComplete = error == null;
            }

            if (error != null)
            {
                logger.LogError(error, "MatchMaker failed");
                messageBox.ShowError("MatchMaker Failed", error);
                return;
            }
            hubClient.ScheduleChanged(true);
        }

        /// <summary>
        /// The view model of a step view that is in the wizard workspace, or null.
        /// </summary>
        private T StepViewModel<T>(Type viewType) where T : class
        {
            if (!regionManager.Regions.ContainsRegionWithName("WizardWorkspace"))
            {
                return null;
            }
            var view = regionManager.Regions["WizardWorkspace"].GetView(viewType.FullName) as FrameworkElement;
            return view?.DataContext as T;
        }

        #endregion

        #region Awards, alliances, wildcards

        public void SetFieldToAwardsMode()
        {
            gameGenericController.SetFieldToAwardsMode();
        }

        public void AudienceShowAwardAssignment(AudienceShowAwardAssignment param)
        {
            hubClient.AudienceShowAwardAssignment(param);
        }

        /// <summary>
        /// Writes the judges' assignments into the scorekeeper's list, marked as received from the
        /// judges.
        /// </summary>
        public void onCollateDownloadedAwardAssignments(List<AwardAssignmentsEventWizardModel> scorekeeperAssignments, List<AwardAssignmentsEventWizardModel> judgeAssignments)
        {
            foreach (AwardAssignmentsEventWizardModel judge in judgeAssignments)
            {
                dataService.UpdateInsertAwardAssignment(systemService.CurrentlyActiveRALVIDOREventId, judge.RALVIDORAwardId, judge.Series, judge.RALVIDORTeamId,
                    judge.PersonFirstName, judge.PersonLastName, judge.Script, true);
            }
        }

        public void onCalculateInsertWildcardResults()
        {
            dataService.AttemptAssignWildcards();
        }

        public Task<bool> CalculateDistrictPointsAwardAssignments(Guid RALVIDORTeamId)
        {
            return Task.Run(() => RunDistrictCalculation(service => service.UpdateAwardAssignmentDistrictRankings(RALVIDORTeamId)));
        }

        public Task<bool> CalculateDistrictPointsAllianceSelection()
        {
            return Task.Run(() => RunDistrictCalculation(service => service.UpdateAllianceSelectionDistrictRankings()));
        }

        /// <summary>
        /// District points exist only at district events; elsewhere there is nothing to do.
        /// </summary>
        private bool RunDistrictCalculation(Action<IRankingsDataService> calculation)
        {
            if (!CurrentlyEventIsDistrictEvent)
            {
                return true;
            }
            try
            {
                calculation(rankingsServiceFactory(FieldTypes.Primary, null));
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "District points calculation failed");
                return false;
            }
        }

        public void doReloadMatchPlayParticipantCache()
        {
            matchServiceFactory(FieldTypes.Primary, null).ReloadEventParticipantStatusCache();
        }

        #endregion

        #region Archive and upload

        /// <summary>
        /// Makes a full backup of the event database; events scored online then upload their
        /// results, step by step, through the cloud data service, when one is registered. Progress
        /// goes out on the hub.
        /// </summary>
        public async Task<bool> ArchiveAndUpload(bool isOffseason)
        {
            await hubClient.BackupProgress(BackupStateChanged.ArchiveUploadProgress_BackupStarted);
            try
            {
                if (CurrentlyEventIsDistrictEvent)
                {
                    await hubClient.BackupProgress(BackupStateChanged.ArchiveUploadProgress_DistrictRankings);
                    await CalculateDistrictPointsAllianceSelection();
                }
                await Task.Run(() => backupService.FullBackupEventLocal());
                await hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Full);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Event archive failed");
                await hubClient.BackupProgress(BackupStateChanged.BackupPerformed_Failed);
                return false;
            }

            if (isOffseason)
            {
                return true;
            }

            await hubClient.BackupProgress(BackupStateChanged.ArchiveUploadStarted);
            IFMSDataService sync = ChildScope.ResolveOptional<IFMSDataService>();
            var uploads = new List<Tuple<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>>
            {
                Tuple.Create<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>(x => x.SchedulesUploadRequest(), BackupStateChanged.ArchiveUploadProgress_ScheduleSync),
                Tuple.Create<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>(x => x.AlliancesUploadRequest(), BackupStateChanged.ArchiveUploadProgress_AlliancesSync),
                Tuple.Create<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>(x => x.MatchResultsUploadRequest(), BackupStateChanged.ArchiveUploadProgress_MatchResultsSync),
                Tuple.Create<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>(x => x.TeamRankingsUploadRequest(), BackupStateChanged.ArchiveUploadProgress_TeamRankingsSync),
                Tuple.Create<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>(x => x.AwardAssignmentsUploadRequest(), BackupStateChanged.ArchiveUploadProgress_AwardsSync),
                Tuple.Create<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>(x => x.EventNotesUploadRequest(), BackupStateChanged.ArchiveUploadProgress_EventNoteSync),
                Tuple.Create<Func<IFMSDataService, Task<AzureSyncTaskResult>>, BackupStateChanged>(x => x.RALVIDORLogsUploadRequest(), BackupStateChanged.ArchiveUploadProgress_RALVIDORLogsSync)
            };

            if (sync != null)
            {
                await hubClient.BackupProgress(BackupStateChanged.ArchiveUploadProgress_UploadStarted);
                foreach (var upload in uploads)
                {
                    AzureSyncTaskResult result = await Task.Run(() => upload.Item1(sync));
                    if (result.SyncResult != AzureSyncResultType.Success)
                    {
                        sync = null;
                        break;
                    }
                    await hubClient.BackupProgress(upload.Item2);
                }
            }

            await hubClient.BackupProgress(sync != null ? BackupStateChanged.ArchiveUploadSuccess : BackupStateChanged.ArchiveUploadFailed);
            return sync != null;
        }

        #endregion
    }
}
