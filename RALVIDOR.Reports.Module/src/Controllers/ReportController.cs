namespace RALVIDOR.Reports.Module.Controllers
{
    using RALVIDOR.Common.Base.Enums;
    using RALVIDOR.Common.Contract.ViewModels.Reports;
    using RALVIDOR.Contract;
    using RALVIDOR.Contract.Interfaces;
    using RALVIDOR.DataModel.TablesV1;
    using RALVIDOR.Infrastructure;
    using Microsoft.Extensions.Logging;
    using Prism.Regions;
    using Syncfusion.Windows.Reports;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using Autofac;
    using RALVIDOR.Reports.Module.Interfaces;
    using RALVIDOR.Reports.Module.Views;

    /// <summary>
    /// Represents the Reports Controller that is responsible for the Report generation business logic.
    /// </summary>
    public class ReportController : IReportController
    {
        #region Private Fields

        // The Prism Region Manager for all of the Regions.
        private IRegionManager regionManager;

        // The System Data Service that provides access to remote BL for System base business objects.
        private ISystemBaseDataService systemService;

        // The Reports Data Service that provides access to remote BL for Report generation.
        private IReportsDataService dataService;

        /// <summary>
        /// Event wizard data service, used to read wild card assignments.
        /// </summary>
        private IEventWizardDataService wizardDataService;

        // The Logger for this controller.
        private ILogger logger;

        // The Message Box Service that provides access to status messages to the UI.
        private IMessageBoxService messageBox;

        /// <summary>
        /// Lifetime scope injected at construction; a child scope is created from it for each shown
        /// report view.
        /// </summary>
        private ILifetimeScope parentScope;
        /// <summary>
        /// Child scope that owns the current report view. It is null until the first report is
        /// shown and again after Close.
        /// </summary>
        private ILifetimeScope childScope;


        #endregion

        #region Public Methods

        /// <summary>
        /// Displays the Award Eligibility report.
        /// </summary>
        public void ShowAwardEligibilityReport()
        {
            Guid activeRALVIDOREventId = new Guid();
            activeRALVIDOREventId = this.systemService.CurrentlyActiveRALVIDOREventId;
            this.LoadAwardEligibility(activeRALVIDOREventId);
        }

        /// <summary>
        /// Kicks off the Worker Thread to load the award eligibility for an event.
        /// </summary>
        /// <param name="RALVIDOREventId">The event for which the eligibility is loaded.</param>
        private void LoadAwardEligibility(Guid RALVIDOREventId)
        {
            BackgroundWorker awardEligWorker = new BackgroundWorker();
            awardEligWorker.DoWork += this.awardEligWorker_DoWork;
            awardEligWorker.RunWorkerCompleted += this.awardEligWorker_RunWorkerCompleted;

            // Busy is shown on both the message box service and the shell window, and every
            // completion handler clears both.
            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            // The event id is wrapped in a Tuple because DoWork recovers it with "as Tuple<Guid>".
            // A different argument type would yield null there.
            var arguments = Tuple.Create(RALVIDOREventId);
            awardEligWorker.RunWorkerAsync(arguments);
        }

        /// <summary>
        /// Callback for Worker Thread retrieve award eligibility.
        /// </summary>
        /// <param name="sender">The BackgroundWorker Work item sendering the callback.</param>
        /// <param name="e">The event that contains the results.</param>
        private void awardEligWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AwardEligibilityDataResult result = e.Result as AwardEligibilityDataResult;

            // The completion handler runs on the thread that started the worker (the UI thread
            // here), so it can update the busy state and the region directly.
            messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource eligibilities = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_AwardEligibility",
                            result.Eligibilities);

                        ReportDataSource eventList = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(eligibilities);
                        sources.Add(eventList);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("AwardEligibility"), "AwardEligibilityReport", sources);

                        break;
                    }

                case 1:
                    {
                        messageBox.ShowError("Unable to Load Award Eligibility from the Database", result.Exception);
                        break;
                    }
            }
        }

        /// <summary>
        /// Worker Thread for retrieving award eligibility.
        /// </summary>
        /// <param name="sender">The BackgroundWorker Work item sending the callback.</param>
        /// <param name="e">The Event arguments that describe the doWork call.</param>
        private void awardEligWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the arguments to the workitem.
            Tuple<Guid> argument = e.Argument as Tuple<Guid>;

            // Use a single data type to store all of the results.
            AwardEligibilityDataResult result = new AwardEligibilityDataResult();
            // The result starts as a failure and is switched to success only after every load step
            // completes, so an exception leaves the failure code in place.
            result.ResultCode = (int)AwardEligReportProcessResult.FailedNoEvent;
            try
            {
                result.Eligibilities = this.dataService.GetAwardEligibilityReportFormat(argument.Item1);
                result.Event = this.dataService.GetSingleEvent(argument.Item1);

                // If this is a DCMP event, then we need to add the "Chairman's only is Eligible for Championship" flag
                // to the output.
                if (result.Event.Single().TournamentType == TournamentType.DistrictChampionship
                    || result.Event.Single().TournamentType == TournamentType.DistrictChampionshipWithLevels
                    || result.Event.Single().TournamentType == TournamentType.DistrictChampionshipDivision)
                {
                    foreach (AwardEligibilityViewModel aeVM in result.Eligibilities)
                    {
                        aeVM.IsDCMPEvent = true;
                    }
                }

                result.ResultCode = (int)AwardEligReportProcessResult.GetAwardEligReportSuccess;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            e.Result = result;
        }

        /// <summary>
        /// Displays the Award script for the currently selected event and day.
        /// </summary>
        /// <param name="day">The day that we are scripting.</param>
        public void ShowAwardScriptReport(AwardDayType day)
        {
            // Unspecified is rejected on the calling thread, before the busy indicator is shown or
            // a worker starts.
            if (day == AwardDayType.Unknown)
            {
                throw new NotImplementedException(
                    "Invalid day requested");
            }

            this.LoadAwardScript(day);
        }

        /// <summary>
        /// Loads up the Award rankings and prepares to show them on the UI View.
        /// </summary>
        /// <param name="day">The day of the event for which we're loading the script.</param>
        private void LoadAwardScript(AwardDayType day)
        {
            var argument = Tuple.Create(day);
            BackgroundWorker loadAwardScriptBW = new BackgroundWorker();
            loadAwardScriptBW.DoWork += this.loadAwardScriptBW_DoWork;
            loadAwardScriptBW.RunWorkerCompleted += this.loadAwardScriptBW_RunWorkerCompleted;
            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadAwardScriptBW.RunWorkerAsync(argument);
        }

        /// <summary>
        /// Handles the workItem completion for loading the Award Script.
        /// </summary>
        /// <param name="sender">The BW that initiated the work.</param>
        /// <param name="e">The arguments with the work item.</param>
        private void loadAwardScriptBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AwardScriptResult result = e.Result as AwardScriptResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource awards = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_AwardAssignments",
                            result.Awards);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(awards);
                        sources.Add(eventInfo);

                        // AwardDayType.One maps to "1"; any other day value maps to "2". With
                        // "2", the report name becomes e.g. "..._AwardScript2Report".
                        var dayAppend = result.Day == AwardDayType.One ? "1" : "2";
                        string reportCodeName = "AwardScript" + dayAppend;

                        // Now create the views.
                        this.PrepareView(this.MakeReportName(reportCodeName), "AwardCeremonyScriptReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Award Script Data from the Database", result.Exception);
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles the workitem for loading the script for the Awards for an event and day.
        /// </summary>
        /// <param name="sender">The background worker that initiated the work.</param>
        /// <param name="e">The arguments for the event itself.</param>
        private void loadAwardScriptBW_DoWork(object sender, DoWorkEventArgs e)
        {
            AwardScriptResult result = new AwardScriptResult();
            var argument = e.Argument as Tuple<AwardDayType>;
            // The active event is read on the worker thread when the work starts, not when the
            // report was requested.
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)AwardScriptProcessResult.Success;
            result.Day = argument.Item1;
            // An empty event id skips every data service call and returns only the FailedNoEvent
            // code and the day.
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)AwardScriptProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEvent(ralvidorEventId);
                    List<AwardViewModel> tmpList = this.dataService.GetAwardAssignments(ralvidorEventId, argument.Item1);

                    // District events get an unofficial Dean's List semi-finalist entry. It is
                    // inserted once, directly before the first Chairmans award in list order. If no
                    // award is Chairmans, nothing is inserted and the list is only copied.
                    if (result.Event.Single().TournamentType == TournamentType.DistrictEvent)
                    {
                        bool isUnOfficialAwardAdded = false;
                        var tmpModifiedList = new List<AwardViewModel>();
                        foreach (var award in tmpList)
                        {
                            // We need to add an Unofficial DCMP semi finalist award here for 
                            // the end of day 1, because only the team numbers are known and given 
                            // through the hard copy and the emcee's team is the only thing visible on the 
                            // projector while this is being read.
                            if (!isUnOfficialAwardAdded)
                            {
                                if (award.CultureType == AwardCultureType.Chairmans)
                                {
                                    // A new Guid is generated so this entry cannot collide with a
                                    // stored award id; it exists only in this script and is never
                                    // saved.
                                    tmpModifiedList.Add(new AwardViewModel
                                    {
                                        RALVIDORAwardId = Guid.NewGuid(),
                                        Day = AwardDayType.Two,
                                        Series = 1,
                                        FirstName = "______________________________________ from Team number ___________________________.",
                                        LastName = "And to ______________________________________ from Team number ___________________________.",
                                        OnePlusUnassigned = false,
                                        AwardNumber = 0,
                                        DisplayOrderUi = 0,
                                        DisplayOrder = 0,
                                        AwardName = "FIRST Dean's List District Championship Semi-Finalists",
                                        Description = "They were nominated by their teams for their direct contributions and impact on others - exemplifying leadership and commitment, on the team and in the community. FIRST Dean's List District Championship Semi-Finalists, recognized here today, will move forward to compete at the District Championship. Today we would like the following student(s) to come down to be recognized.",
                                        CustomInstructions = "Please manually fill in the one or two students who may be recognized for this award at this event. This award is considered unofficial, and as such appears only in this script."
                                    });

                                    isUnOfficialAwardAdded = true;
                                }

                                // The original award is always kept after the inserted entry, so
                                // the inserted entry is never the only entry.
                                tmpModifiedList.Add(award);
                            }
                            else
                            {
                                tmpModifiedList.Add(award);
                            }
                        }

                        result.Awards = tmpModifiedList;
    
                    }
                    else
                    {
                        // Non-district events use the award assignments exactly as returned.
                        result.Awards = tmpList;
                    }
                    
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)AwardScriptProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        public void ShowDistrictRankingsForEventReport()
        {
            this.LoadDistrictRankingsForEvent();
        }

        public void LoadDistrictRankingsForEvent()
        {
            BackgroundWorker loadDistrictRankingsForEventWorker = new BackgroundWorker();
            loadDistrictRankingsForEventWorker.DoWork += this.loadDistrictRankingsForEventWorker_DoWork;
            loadDistrictRankingsForEventWorker.RunWorkerCompleted += this.loadDistrictRankingsForEventWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadDistrictRankingsForEventWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Handles the workItem completion for loading the Rankings.
        /// </summary>
        /// <param name="sender">The BW that initiated the work.</param>
        /// <param name="e">The arguments with the work item.</param>
        private void loadDistrictRankingsForEventWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DistrictRankEventDataResult result = e.Result as DistrictRankEventDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource ranks = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_DistrictRankingEvent",
                            result.Ranks);

                        ReportDataSource eventDetails = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(ranks);
                        sources.Add(eventDetails);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("DistrictRankings"), "DistrictRankingEventReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the District Rankings from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void loadDistrictRankingsForEventWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DistrictRankEventDataResult result = new DistrictRankEventDataResult();
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)RankProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)RankProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    // The event is loaded with qualification match progress, so the report header
                    // can show how far qualifications have run.
                    result.Event = this.dataService.GetSingleEventWithQualMatchProgress(ralvidorEventId);
                    result.Ranks = this.dataService.GetDistrictRankingsForEvent(ralvidorEventId);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)RankProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        #endregion
        public ReportController(
           IRegionManager regionManagerParam,
           ISystemBaseDataService systemServiceParam,
           IReportsDataService dataServiceParam,
           IEventWizardDataService wizardServiceParam,
           IMessageBoxService messageBoxParam,
           ILifetimeScope scopeParam,
           ILogger<ReportController> loggerParam)
        {
            this.regionManager = regionManagerParam;
            this.systemService = systemServiceParam;
            this.dataService = dataServiceParam;
            this.wizardDataService = wizardServiceParam;
            this.logger = loggerParam;
            this.messageBox = messageBoxParam;
            this.parentScope = scopeParam;
        }

        public void Close()
        {
            // Close out the report view that we're controlling.
            IRegion mainRegion = this.regionManager.Regions["MainRegion"];
            // The view is looked up by the same name PrepareView registered it under. If no report
            // was ever shown, it is null and nothing is removed.
            var view = mainRegion.GetView(typeof(ReportView).FullName);
            if (view != null)
            {
                mainRegion.Remove(view);
            }

            // The scope is disposed only after the view is removed from the region, and the field
            // is cleared so PrepareView starts a new scope.
            if (this.childScope != null)
            {
                this.childScope.Dispose();
                this.childScope = null;
            }

            GC.Collect();
        }

        public void Initialize()
        {

        }

        /// <summary>
        /// Only one report view lives in MainRegion, registered under the ReportView type's full
        /// name. Later reports reuse that view and only replace its title, embedded report and data
        /// sources.
        /// </summary>
        public void PrepareView(string reportTitleParam, string reportName, List<ReportDataSource> sourcesParam)
        {
            // The child lifetime scope is created lazily on the first report and owns the resolved
            // view. Close disposes it, and the next PrepareView creates a fresh one.
            if (this.childScope == null)
            {
                this.childScope = this.parentScope.BeginLifetimeScope();
            }
            
            IRegion mainRegion = this.regionManager.Regions["MainRegion"];
            var view = (FrameworkElement)mainRegion.GetView(typeof(ReportView).FullName);
            if (view == null)
            {
                view = this.childScope.Resolve<ReportView>();
                mainRegion.Add(view, typeof(ReportView).FullName);
            }

            (view.DataContext as ViewModels.ReportViewViewModel).DisplayName = reportTitleParam;
            (view.DataContext as ViewModels.ReportViewViewModel).ReportEmbeddedResource = reportName;
            (view.DataContext as ViewModels.ReportViewViewModel).DataSources = sourcesParam;

            // Make sure the view is active.
            mainRegion.Activate(view);
        }

        /// <summary>
        /// Builds the report file name from the active event code and year, the report name and an
        /// optional level suffix. With event code "ABC", year 2024, "Rankings" and Qualification,
        /// the result is "ABC2024_RankingsReport_Quals". A season report of "EventList" in 2024
        /// gives "SELVIBEX2024_EventListReport".
        /// </summary>
        public string MakeReportName(string reportName = "Event", TournamentLevel tourneyLevel = TournamentLevel.None, bool isSeasonReport = false)
        {
            string s = "";

            if (isSeasonReport)
            {
                int currEventYear = 0;
                // If reading the active event year throws, the current UTC year is used, so season
                // report names can still be built without an active event.
                try
                {
                    currEventYear = systemService.CurrentlyActiveEventYear;
                }
                catch
                {
                    currEventYear = DateTime.UtcNow.Year;
                }


                s = "SELVIBEX" + currEventYear.ToString();
            }
            else
            {
                s = systemService.CurrentlyActiveEventCode + systemService.CurrentlyActiveEventYear.ToString();
            }


            s = s + "_" + reportName + "Report";

            // Unspecified adds no suffix at all. Any other level not listed below adds a trailing
            // "_" with nothing after it.
            if (tourneyLevel != TournamentLevel.None)
            {
                s = s + "_";
                switch (tourneyLevel)
                {
                    case TournamentLevel.Practice:
                        s = s + "Practice";
                        break;
                    case TournamentLevel.Qualification:
                        s = s + "Quals";
                        break;
                    case TournamentLevel.Playoff:
                        s = s + "Playoffs";
                        break;
                    default:
                        break;
                }
            }

            return s;
        }

        public void ShowConnectionTestSignReport()
        {
            this.LoadSigns();
        }

        private void LoadSigns()
        {
            BackgroundWorker loadSignsBW = new BackgroundWorker();
            loadSignsBW.DoWork += new DoWorkEventHandler(loadSignsBW_DoWork);
            loadSignsBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadSignsBW_RunWorkerCompleted);

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadSignsBW.RunWorkerAsync();
        }

        private void loadSignsBW_DoWork(object sender, DoWorkEventArgs e)
        {
            SignDataResult result = new SignDataResult();
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)SignProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)SignProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    List<TeamListWPAViewModel> allWPAs = this.dataService.GetWPAsAndStatus(ralvidorEventId, true);
                    List<EventRegistration> pits = this.systemService.GetRegRecordsForEvent(ralvidorEventId);


                    // Only teams whose WPA status is still NotTested get a connection test sign.
                    foreach (TeamListWPAViewModel team in allWPAs.Where(w => w.WPAStatus == WPAKeyStatusType.NotTested.ToString()))
                    {
                        // SingleOrDefault throws if a team has more than one registration record,
                        // and the whole load then fails.
                        EventRegistration regRecordForPitNumber = pits.SingleOrDefault(x => x.RALVIDORTeamId == team.RALVIDORTeamId);

                        result.Teams.Add(new ConnectionTestSignViewModel
                        {
                            TeamNumber = team.TeamNumber,
                            PitLocation = (regRecordForPitNumber != null && !string.IsNullOrEmpty(regRecordForPitNumber.PitAddress)) ? regRecordForPitNumber.PitAddress : string.Empty
                        });
                    }

                    result.Event = this.dataService.GetSingleEvent(ralvidorEventId);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)SignProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        private void loadSignsBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SignDataResult result = e.Result as SignDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource signs = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_ConnectionTestSign",
                            result.Teams);

                        ReportDataSource eventDetails = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(eventDetails);
                        sources.Add(signs);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("ConnectionTestSigns"), "ConnectionTestSignsReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the WPA Statuses from the Database", result.Exception);
                        break;
                    }
            }
        }

        public void ShowBracketReport()
        {
            this.LoadBracket();
        }

        private void LoadBracket()
        {
            BackgroundWorker loadBracketsBW = new BackgroundWorker();
            loadBracketsBW.DoWork += new DoWorkEventHandler(bracketWorker_DoWork);
            loadBracketsBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bracketWorker_RunWorkerCompleted);

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadBracketsBW.RunWorkerAsync(null);
        }

        private void bracketWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BracketDataResult result = e.Result as BracketDataResult;
            messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource bracketOutput = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Bracket",
                            result.Bracket);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(bracketOutput);
                        sources.Add(eventInfo);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("Bracket"), "BracketReport", sources);

                        break;
                    }
                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load Bracket and Event from the Database", result.Exception);
                        break;
                    }
            }

        }

        /// <summary>
        /// Worker for loading the playoff bracket of the current event.
        /// </summary>
        /// <param name="sender">The calling BW</param>
        /// <param name="e">The arguments for the download (the data addresses).</param>
        private void bracketWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BracketDataResult result = new BracketDataResult();
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)BracketProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)BracketProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    // The event is loaded with playoff schedule info for the bracket header,
                    // regardless of any level chosen elsewhere.
                    result.Event = this.dataService.GetSingleEventWithScheduleInfo(ralvidorEventId, TournamentLevel.Playoff);
                    result.Bracket = dataService.GetPlayoffBracket(ralvidorEventId);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)BracketProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        public void ShowCardsReport(TournamentLevel tourneyLevel)
        {
            this.LoadCardsList(tourneyLevel);
        }

        private void LoadCardsList(TournamentLevel tourneyLevel)
        {
            var argument = Tuple.Create(tourneyLevel);
            BackgroundWorker loadCardsWorker = new BackgroundWorker();
            loadCardsWorker.DoWork += this.loadCardsWorker_DoWork;
            loadCardsWorker.RunWorkerCompleted += this.loadCardsWorker_RunWorkerCompleted;
            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadCardsWorker.RunWorkerAsync(argument);
        }

        private void loadCardsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CardsDataResult result = e.Result as CardsDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource allCards = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Cards",
                            result.Cards);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(allCards);
                        sources.Add(eventInfo);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("RefCards", result.tourneyLevel), "CardsReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load Cards and Event from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void loadCardsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CardsDataResult result = new CardsDataResult();
            var argument = e.Argument as Tuple<TournamentLevel>;
            TournamentLevel tourneyLevel = argument.Item1;
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)CardsProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)CardsProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    // The same level filters both the event header info and the card schedule, so
                    // the two stay consistent.
                    result.Event = this.dataService.GetSingleEventWithScheduleInfo(ralvidorEventId, tourneyLevel);
                    result.Cards = this.dataService.GetCardsSchedule(ralvidorEventId, tourneyLevel);
                  
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)CardsProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
            // This assignment happens after e.Result is set, but e.Result holds the same object
            // reference, so the completion handler still sees the level.
            result.tourneyLevel = tourneyLevel;
        }

        public void ShowBackupRobotList()
        {
            Guid activeRALVIDOREventId = new Guid();
            activeRALVIDOREventId = this.systemService.CurrentlyActiveRALVIDOREventId;
            this.LoadBackupRobotList(activeRALVIDOREventId);
        }

        private void LoadBackupRobotList(Guid RALVIDOREventId)
        {
            BackgroundWorker backupRobotWorker = new BackgroundWorker();
            backupRobotWorker.DoWork += this.backupRobotWorker_DoWork;
            backupRobotWorker.RunWorkerCompleted += this.backupRobotWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            var arguments = new Tuple<Guid>(RALVIDOREventId);
            backupRobotWorker.RunWorkerAsync(arguments);
        }

        private void backupRobotWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackupRobotDataResult result = e.Result as BackupRobotDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource ranks = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_TeamRanking",
                            result.Ranks);

                        ReportDataSource eventDetails = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(ranks);
                        sources.Add(eventDetails);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("BackupRobotList", TournamentLevel.Playoff), "BackupRobotsReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Backup Teams from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void backupRobotWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the arguments to the workitem.
            Tuple<Guid> argument = e.Argument as Tuple<Guid>;

            // Use a single data type to store all of the results.
            BackupRobotDataResult result = new BackupRobotDataResult
            {
                ResultCode = (int)BackupRobotsProcessResult.Failed
            };
            try
            {
                // Get list all teams currently competing at this event
                var eventRankings = this.dataService.GetEventQualRankings(argument.Item1);
                var eventParticipants = this.dataService.GetAllianceParticipants(argument.Item1);
                var eventTeams = this.dataService.GetAllEventTeams(argument.Item1);

                var teamsNotParticipating = new List<TeamRankingViewModel>();

                foreach (var team in eventTeams)
                {
                    // SingleOrDefault throws if a team appears twice among the alliance
                    // participants or the rankings. The catch turns that into a failed result
                    // instead of a partial list.
                    var participant = eventParticipants.Where(par => par.RALVIDORTeamId == team.RALVIDORTeamId).SingleOrDefault();
                    var rank = eventRankings.Where(qr => qr.TeamNumber == team.TeamNumber).SingleOrDefault();

                    // Only teams that are not on any playoff alliance are listed as backup
                    // candidates.
                    if (participant == null)
                    {
                        if (rank != null)
                        {
                            teamsNotParticipating.Add(rank);
                        }
                        else
                        {
                            // This happens when we have no qual matches played at this event.
                            teamsNotParticipating.Add(new TeamRankingViewModel { Rank = 99, TeamNumber = team.TeamNumber });
                        }
                    }
                }

                // Sorting by team number second keeps teams that share rank 99 in a stable,
                // readable order.
                result.Ranks = teamsNotParticipating.OrderBy(x => x.Rank).ThenBy(x => x.TeamNumber).ToList();

                // Now get the current event.
                result.Event = this.dataService.GetSingleEvent(argument.Item1);
                result.ResultCode = (int)BackupRobotsProcessResult.Success;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        public void ShowHrTracking()
        {
            Guid activeRALVIDOREventId = this.systemService.CurrentlyActiveRALVIDOREventId;
            this.LoadHRTracking(activeRALVIDOREventId);
        }

        private void LoadHRTracking(Guid RALVIDOREventId)
        {
            BackgroundWorker hrTrackingWorker = new BackgroundWorker();
            hrTrackingWorker.DoWork += this.hrTrackingWorker_DoWork;
            hrTrackingWorker.RunWorkerCompleted += this.hrTrackingWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            var arguments = new Tuple<Guid>(RALVIDOREventId);
            hrTrackingWorker.RunWorkerAsync(arguments);
        }

        private void hrTrackingWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TeamDataResult result = e.Result as TeamDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource teams = new ReportDataSource(
                            "RALVIDOR_Infrastructure_Models_FilteredTeams",
                            result.Teams);

                        ReportDataSource eventsList = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.ThisEvent);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(teams);
                        sources.Add(eventsList);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("HRTracking"), "HeadRefTrackingReport", sources);

                        break;
                    }

                case 1:
                    {
                        // Show an error in the UI about the download a report.
                        this.messageBox.ShowError("Unable to Load the Teams from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void hrTrackingWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the arguments to the workitem.
            Tuple<Guid> argument = e.Argument as Tuple<Guid>;

            // Use a single data type to store all of the results.
            TeamDataResult result = new TeamDataResult
            {
                ResultCode = (int)TeamsProcessResult.Failed
            };
            try
            {
                // Get list of all teams.
                result.Teams = this.dataService.GetAllEventTeams(argument.Item1).OrderBy(x => x.TeamNumber).ToList();

                // Now get the current event.
                result.ThisEvent = this.dataService.GetSingleEvent(argument.Item1);
                result.ResultCode = (int)TeamsProcessResult.Success;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        /// <summary>
        /// Displays the Wild card report and emcee script for the current event.
        /// </summary>
        public void ShowWildcards()
        {
            this.LoadWildcards();
        }

        private void LoadWildcards()
        {
            BackgroundWorker wildcardsReportWorker = new BackgroundWorker();
            wildcardsReportWorker.DoWork += this.wildcardsReportWorker_DoWork;
            wildcardsReportWorker.RunWorkerCompleted += this.wildcardsReportWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            wildcardsReportWorker.RunWorkerAsync();
        }

        private void wildcardsReportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            WildcardDataResult result = e.Result as WildcardDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource wildcards = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_AllWildcards",
                            result.AllWildcards);

                        ReportDataSource wildcardsMcScript = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Script",
                            result.WildcardsEmceeScript);

                        ReportDataSource eventsList = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(wildcards);
                        sources.Add(wildcardsMcScript);
                        sources.Add(eventsList);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("WildcardsScript"), "WildcardsReport", sources);

                        break;
                    }

                case 1:
                    {
                        // Show an error in the UI about the download a report.
                        this.messageBox.ShowError("Unable to Load the Wildcard Data from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void wildcardsReportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WildcardDataResult result = new WildcardDataResult();
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)WildcardProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)WildcardProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    // Get the Current Event
                    result.Event = this.dataService.GetSingleEvent(ralvidorEventId);

                    // Get all assignments that have Wildcards in them.
                    List<WildcardAssignmentEventWizard> allWildcards = this.wizardDataService.ViewWildcardAssignments();
                    // Assignments are split on IsWildcard. True marks awarded wild cards, and
                    // false marks the already-qualified teams that were skipped. Both sets still
                    // appear in the AllWildcards table above.
                    List<WildcardAssignmentEventWizard> actualWcs = allWildcards.Where(x => x.IsWildcard).ToList();

                    // These are teams that are FWC, and don't usually need a spot, or actually get a spot.
                    List<WildcardAssignmentEventWizard> selections = allWildcards.Where(x => !x.IsWildcard).ToList();
                    
                    // Get all the display strings formatted
                    foreach (var wc in allWildcards)
                    {
                        result.AllWildcards.Add(new WildcardViewModel
                        {
                            GeneratingEventName = wc.GeneratingEventName,
                            GeneratingAwardName = wc.GeneratingAwardName,
                            GeneratingTeamNumber = wc.GeneratingTeamNumber,
                            TeamNameShort = wc.TeamName,
                            TeamNumber = wc.TeamNumber,
                            Series = wc.Series
                        });
                    }

                    // Save the builder with the descriptions
                    List<string> wcDescription = new List<string>();
                    wcDescription.Add("Wild cards are used to qualify additional teams for the FIRST Championship from Regional events. All Regional events have a minimum of one Wild Card slot. If your team is awarded a Wild card, please remain in your seats to be recognized.");

                    // Teams skipped because they were already qualified are only mentioned when at
                    // least one real wild card is awarded. Otherwise the script is the intro line
                    // plus the "no wild cards" sentence.
                    if(actualWcs.Count > 0)
                    {
                        int fwcCounter = 0;
                        foreach (var fwc in selections)
                        {
                            // The first skipped team gets the full sentence, and every later one
                            // gets the shorter "Additionally" wording.
                            if (fwcCounter == 0)
                            {
                                wcDescription.Add($"Please note that Team {fwc.TeamNumber} was skipped in the awarding of Wild cards because they have already qualified for the " +
                                $"FIRST Championship.");
                            }
                            else
                            {
                                wcDescription.Add($"Additionally, Team {fwc.TeamNumber} was also skipped because they have also previously qualified for the FIRST Championship.");
                            }

                            fwcCounter++;
                        }

                       
                    
                        wcDescription.Add($"The following Wild cards are being awarded here at the {systemService.CurrentlyActiveEventName} today.");
                        wcDescription.Add($"");

                        int i = 0;
                        foreach (var w in actualWcs)
                        {
                            string sentence = "";
                            i++;

                            // With more than one wild card the ordinals run "first", "second",
                            // then "next" for all later ones. With three wild cards that gives
                            // first, second, next. A lone wild card gets plain "Our".
                            if(actualWcs.Count > 1)
                            {
                                switch (i)
                                {
                                    case 1:
                                        sentence += "Our first ";
                                        break;
                                    case 2:
                                        sentence += "Our second ";
                                        break;
                                    default:
                                        sentence += "Our next ";
                                        break;
                                }
                            }
                            else
                            {
                                sentence += "Our ";
                            }

                            sentence += "Wild card";
                            // A prequal-generated wild card takes precedence over the automatic
                            // one; only when neither applies is the generating award and event
                            // spelled out.
                            if (w.IsFromPrequal)
                            {
                                sentence += $" was generated because of Team {w.GeneratingTeamNumber}, who is PreQualified for this year's FIRST Championship. This position ";
                            }
                            else if(w.IsAutomatic)
                            {
                                sentence += ", the automatic wild card, ";
                            }
                            else
                            {
                                sentence += $" was generated because of Team {w.GeneratingTeamNumber}, who";
                                // The match is case-insensitive because of ToUpper, so "Regional
                                // Winners" reads "were the ..." and any other award reads "won the
                                // ...". GeneratingAwardName must be non-null here, or the worker
                                // fails.
                                if(w.GeneratingAwardName.ToUpper().Contains("WINNER"))
                                {
                                    sentence += $" were the {w.GeneratingAwardName}";
                                }
                                else
                                {
                                    sentence += $" won the {w.GeneratingAwardName}";
                                }
                                
                                // This is an exact, case-sensitive comparison with the active
                                // event name. Only an identical name yields "here a few moments
                                // ago".
                                if(w.GeneratingEventName == systemService.CurrentlyActiveEventName)
                                {
                                    sentence += " here a few moments ago. ";
                                }
                                else
                                {
                                    sentence += $" at the {w.GeneratingEventName}. ";
                                }
                                
                                sentence += "This position ";
                            }

                            sentence += ($"is presented to Team {w.TeamNumber}, {w.TeamName}, who will be invited to a FIRST Championship!");

                            // add this to the master emcee script
                            wcDescription.Add(sentence);

                            // A blank line separates each wild card's paragraph in the emcee
                            // script.
                            wcDescription.Add("");
                        }
                    }
                    else
                    {
                        wcDescription.Add("No Wild Cards are being presented at this event.");
                    }


                    // The script lines are joined with line breaks into one string, so the report
                    // prints the whole script from a single field.
                    StringBuilder wildCardScript = new StringBuilder();
                    foreach (var s in wcDescription)
                    {
                        wildCardScript.AppendLine(s);
                    }

                    // The report data source takes a list, so the single script string is wrapped
                    // in a one-row list.
                    result.WildcardsEmceeScript = new List<WildcardScriptViewModel> { new WildcardScriptViewModel { Script = wildCardScript.ToString() } };
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)WildcardProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        /// <summary>
        /// Displays the lineup cards for the current event.
        /// </summary>
        public void ShowLineupCardReport()
        {
            this.LoadCards();
        }

        private void LoadCards()
        {
            BackgroundWorker loadCardsBW = new BackgroundWorker();
            loadCardsBW.DoWork += new DoWorkEventHandler(loadCardsBW_DoWork);
            loadCardsBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadCardsBW_RunWorkerCompleted);

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadCardsBW.RunWorkerAsync();
        }

        private void loadCardsBW_DoWork(object sender, DoWorkEventArgs e)
        {
            LineupCardDataResult result = new LineupCardDataResult();
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)LineupCardProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)LineupCardProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    // Single() throws unless exactly one event row comes back. The catch below
                    // turns that into a Failed result.
                    var evt = this.dataService.GetSingleEvent(ralvidorEventId).Single();

                    // Format in a way that the report can accept it, in 3 parts for the cards
                    result.Event.Add(evt);
                    // The same event row is added three times because the lineup card report lays
                    // out one card per row, three per page.
                    result.Event.Add(evt);
                    result.Event.Add(evt);

                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)LineupCardProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        private void loadCardsBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LineupCardDataResult result = e.Result as LineupCardDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(eventInfo);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("LineupCards"), "LineupCardsReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Cards from the Database", result.Exception);
                        break;
                    }
            }
        }

        /// <summary>
        /// Displays the Alliance Coupon report for the current event.
        /// </summary>
        public void ShowCouponReport()
        {
            this.LoadCoupons();
        }

        private void LoadCoupons()
        {
            BackgroundWorker loadCouponsBW = new BackgroundWorker();
            loadCouponsBW.DoWork += new DoWorkEventHandler(loadCouponsBW_DoWork);
            loadCouponsBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadCouponsBW_RunWorkerCompleted);

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadCouponsBW.RunWorkerAsync();
        }

        private void loadCouponsBW_DoWork(object sender, DoWorkEventArgs e)
        {
            CouponsDataResult result = new CouponsDataResult();
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)CouponsProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)CouponsProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    // Coupons and the event are loaded in one try block, so a failure in either
                    // leaves the result marked Failed.
                    result.Coupons = this.dataService.GetAllianceCoupons(ralvidorEventId);
                    result.Event = this.dataService.GetSingleEvent(ralvidorEventId);

                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)CouponsProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        private void loadCouponsBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CouponsDataResult result = e.Result as CouponsDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource coupons = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Coupon",
                            result.Coupons);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(eventInfo);
                        sources.Add(coupons); 

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("Coupons"), "CouponReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Coupons from the Database", result.Exception);
                        break;
                    }
            }
        }

        public void ShowAnnouncerReport(TournamentLevel tourneyLevel)
        {
            this.LoadAnnouncerList(tourneyLevel);
        }

        private void LoadAnnouncerList(TournamentLevel tourneyLevel)
        {
            var argument = Tuple.Create(tourneyLevel);
            BackgroundWorker loadAnnouncerBW = new BackgroundWorker();
            loadAnnouncerBW.DoWork += this.loadAnnouncerBW_DoWork;
            loadAnnouncerBW.RunWorkerCompleted += this.loadAnnouncerBW_RunWorkerCompleted;
            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadAnnouncerBW.RunWorkerAsync(argument);
        }

        private void loadAnnouncerBW_DoWork(object sender, DoWorkEventArgs e)
        {
            AnnouncerDataResult result = new AnnouncerDataResult();
            var argument = e.Argument as Tuple<TournamentLevel>;
            TournamentLevel tourneyLevel = argument.Item1;
            Guid? ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)AnnouncersProcessResult.Success;
            if (!ralvidorEventId.HasValue)
            {
                result.ResultCode = (int)AnnouncersProcessResult.FailedNoEvent;
            }
            else
            {

                // Four-team alliance selection uses the four-team playoff announcer
                // schedule. Every other selection type, and every non-playoff level, uses the
                // standard schedule.
                var isFourTeamStyle = (this.systemService.CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam)
                    ? true
                    : false;
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    if (tourneyLevel == TournamentLevel.Playoff && isFourTeamStyle)
                    {
                        // The result code records which schedule shape was loaded, so the
                        // completion handler can pick the matching report layout.
                        result.AnnouncerSchedule = this.dataService.GetAnnouncerScheduleFourAllianceStyle(ralvidorEventId.Value);
                        result.ResultCode = (int)AnnouncersProcessResult.SuccessFourTeamAnnouncerSchedule;
                    }
                    else
                    {
                        result.AnnouncerSchedule = this.dataService.GetAnnouncerSchedule(ralvidorEventId.Value, tourneyLevel);
                        result.ResultCode = (int)AnnouncersProcessResult.SuccessStandardAnnouncerSchedule;
                    }
                    
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)AnnouncersProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
            // As with the cards worker, setting the level after e.Result still reaches the
            // completion handler, because both refer to the same result object.
            result.tourneyLevel = tourneyLevel;
        }

        private void loadAnnouncerBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AnnouncerDataResult result = e.Result as AnnouncerDataResult;

            List<ReportDataSource> sources = new List<ReportDataSource>();

            // The announcer data source is only built for result codes 2 and 3. For any other code
            // the list stays empty, and the switch below shows the error.
            if (result.ResultCode == 2 || result.ResultCode == 3) // Either normal or 4 team style
            {
                // Set up the single data source to send to the report.
                ReportDataSource allSchedules = new ReportDataSource(
                   "RALVIDOR_Contract_ViewModels_Reports_Announcer",
                   result.AnnouncerSchedule);

                sources.Add(allSchedules);
            }

            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                // Codes 3 and 2 choose between two report layouts that share the same data source
                // list.
                case 3:
                    {
                        // Now create the views.
                        this.PrepareView(this.MakeReportName("Announcers", result.tourneyLevel), "AnnouncerReport", sources);

                        break;
                    }
                    case 2:
                    {
                        // Now create the views.
                        this.PrepareView(this.MakeReportName("AnnouncersFourTeam", result.tourneyLevel), "AnnouncerReport_FourTeam", sources);

                        break;
                    }
                case 1:
                default:
                    {
                        this.messageBox.ShowError("Unable to Load the Schedule from the Database", result.Exception);
                        break;
                    }
            }
        }


        /// <summary>
        /// Displays the playoff alliance ranking report for the current event.
        /// </summary>
        public void ShowPlayoffRankingReport()
        {
            this.LoadRankingsPlayoff();
        }

        public void LoadRankingsPlayoff()
        {
            BackgroundWorker loadRanksWorker = new BackgroundWorker();
            loadRanksWorker.DoWork += this.loadRanksPlayoffWorker_DoWork;
            loadRanksWorker.RunWorkerCompleted += this.loadRanksPlayoffWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadRanksWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Handles the workItem completion for loading the Rankings.
        /// </summary>
        /// <param name="sender">The BW that initiated the work.</param>
        /// <param name="e">The arguments with the work item.</param>
        private void loadRanksPlayoffWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RankPlayoffsDataResult result = e.Result as RankPlayoffsDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource ranks = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_AllianceRank",
                            result.Ranks);

                        ReportDataSource eventDetails = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(ranks);
                        sources.Add(eventDetails);


                        // Six-alliance playoffs use a separate report layout; every other alliance
                        // count uses the standard one. Single() requires exactly one event row.
                        if (result.Event.Single().AllianceCount == PlayoffSizeTypes.SixAlliance)
                        {
                            this.PrepareView(this.MakeReportName("Rankings", TournamentLevel.Playoff), "RankingPlayoffsReportSixAlliance", sources);
                        }
                        else
                        {
                            // Now create the views.
                            this.PrepareView(this.MakeReportName("Rankings", TournamentLevel.Playoff), "RankingPlayoffsReport", sources);
                        }
                        

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Alliance Rankings from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void loadRanksPlayoffWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RankPlayoffsDataResult result = new RankPlayoffsDataResult();

            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)RankProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)RankProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEventWithQualMatchProgress(ralvidorEventId);
                    // Alliance rankings are paired with the qualification progress event view, as
                    // in the team ranking report.
                    result.Ranks = this.dataService.GetAllianceRankings(ralvidorEventId);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)RankProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        public void ShowBypassReport(TournamentLevel tourneyLevel)
        {


            this.LoadBypassData(tourneyLevel);
        }

        private void LoadBypassData(TournamentLevel tourneyLevel)
        {
            var argument = Tuple.Create(tourneyLevel);
            BackgroundWorker loadBypassBW = new BackgroundWorker();
            loadBypassBW.DoWork += this.loadBypassBW_DoWork;
            loadBypassBW.RunWorkerCompleted += this.loadBypassBW_RunWorkerCompleted;
            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            // The level travels to the worker inside a Tuple and is read back with "as
            // Tuple<TournamentLevel>".
            loadBypassBW.RunWorkerAsync(argument);
        }

        private void loadBypassBW_DoWork(object sender, DoWorkEventArgs e)
        {
            BypassResult result = new BypassResult();
            var argument = e.Argument as Tuple<TournamentLevel>;
            TournamentLevel tourneyLevel = argument.Item1;
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)BypassProcessResult.Success;
            // An unspecified tournament level is rejected here, before any data service call, with
            // the same Failed code as a missing event.
            if (ralvidorEventId == Guid.Empty || tourneyLevel == TournamentLevel.None)
            {
                result.ResultCode = (int)BypassProcessResult.Failed;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    // The bypass, cycle time and match result reports all load the event with its
                    // bypass count for the chosen level.
                    result.Event = this.dataService.GetSingleEventWithBypassCount(ralvidorEventId, tourneyLevel);
                    result.Bypasses = this.dataService.GetBypassSchedule(ralvidorEventId, tourneyLevel);

                    // How many matches each robot is required to play, which is the count of quals played.
                    int qualMatchesPerTeam = tourneyLevel == TournamentLevel.Qualification ? this.dataService.GetQualMatchesPerTeam(ralvidorEventId) : 0;
                    bool allTeamsPlayed = true;

                    // Determine the display of bypasses seperately to the regular grid
                    result.BypassDetails = new List<BypassDetailsViewModel>();

                    // A List of ints that tracks how many times all teams have been bypassed
                    List<int> runningTally = new List<int>();

                    // Each bypass adds one entry, so a team bypassed in three matches appears
                    // three times in the tally.
                    foreach (var match in result.Bypasses)
                    {
                        // A station counts as bypassed only when its flag is the exact string "T"
                        // and a team is assigned. Empty stations are skipped, so the cast to int
                        // below never sees null.
                        if( match.BlueStation1IsBypassed == "T" && match.BlueStation1TeamNumber != null)
                        {
                            runningTally.Add((int)match.BlueStation1TeamNumber);
                        }
                        if (match.BlueStation2IsBypassed == "T" && match.BlueStation2TeamNumber != null)
                        {
                            runningTally.Add((int)match.BlueStation2TeamNumber);
                        }
                        if (match.BlueStation3IsBypassed == "T" && match.BlueStation3TeamNumber != null)
                        {
                            runningTally.Add((int)match.BlueStation3TeamNumber);
                        }
                        if (match.RedStation1IsBypassed == "T" && match.RedStation1TeamNumber != null)
                        {
                            runningTally.Add((int)match.RedStation1TeamNumber);
                        }
                        if (match.RedStation2IsBypassed == "T" && match.RedStation2TeamNumber != null)
                        {
                            runningTally.Add((int)match.RedStation2TeamNumber);
                        }
                        if (match.RedStation3IsBypassed == "T" && match.RedStation3TeamNumber != null)
                        {
                            runningTally.Add((int)match.RedStation3TeamNumber);
                        }
                    }

                    // Create a list of all the teams we've counted
                    List<int> seenTeams = new List<int>();
                    string teamsList = "";
                    // Walks the bypassed team numbers in ascending order and builds one entry per
                    // distinct team. For a tally of [254, 118, 254] the text is "118 (1)   254 (2)
                    // ", with three trailing spaces after each entry.
                    foreach (var team in runningTally.OrderBy(t => t))
                    {
                        // Ensure that we haven't seen the team before
                        if (!seenTeams.Contains(team))
                        {
                            // Get the count and reconstruct the string
                            int count = runningTally.Where(t => t.Equals(team)).Count();
                            teamsList = teamsList
                                + team.ToString()
                                + " (" + count.ToString() + ")   ";

                            // Record that we've seen the team
                            seenTeams.Add(team);

                            // Determine if this team was bypassed in all of its matches
                            if (count >= qualMatchesPerTeam)
                            {
                                // Any team whose bypass count reaches the number of qualification
                                // matches per team sets this to false, so a single fully bypassed
                                // team makes the summary "NO". For non-qualification levels
                                // qualMatchesPerTeam is 0, and the summary shows "N/A" whatever
                                // this flag holds.
                                allTeamsPlayed = false;
                            }
                        }

                    }

                    // Add this to the result
                    result.BypassDetails.Add(new BypassDetailsViewModel
                    {
                        AllRobotsPlayed = tourneyLevel == TournamentLevel.Qualification ? (allTeamsPlayed ? "YES" : "NO") : "N/A",
                        TeamsAndBypassCount = teamsList,
                    });


                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)BypassProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
            // The level is copied onto the shared result object, so the completion handler can
            // build the level-specific report name.
            result.tourneyLevel = tourneyLevel;
        }

        private void loadBypassBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BypassResult result = e.Result as BypassResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource allBypasses = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Bypass",
                            result.Bypasses);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        ReportDataSource bypassInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_BypassDetails",
                            result.BypassDetails);


                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(allBypasses);
                        sources.Add(eventInfo);
                        sources.Add(bypassInfo);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("Bypass", result.tourneyLevel), "BypassReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Schedule and Bypass Data from the Database", result.Exception);
                        break;
                    }
            }
        }

        public void ShowCycleTimeReport(TournamentLevel tourneyLevel)
        {
            this.LoadCycleTimeData(tourneyLevel);
        }

        private void LoadCycleTimeData(TournamentLevel tourneyLevel)
        {
            var argument = Tuple.Create(tourneyLevel);
            BackgroundWorker loadCycleTimeBW = new BackgroundWorker();
            loadCycleTimeBW.DoWork += this.loadCycleTimeBW_DoWork;
            loadCycleTimeBW.RunWorkerCompleted += this.loadCycleTimeBW_RunWorkerCompleted;
            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadCycleTimeBW.RunWorkerAsync(argument);
        }

        private void loadCycleTimeBW_DoWork(object sender, DoWorkEventArgs e)
        {
            CycleTimeResult result = new CycleTimeResult();
            var argument = e.Argument as Tuple<TournamentLevel>;
            TournamentLevel tourneyLevel = argument.Item1;
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)CycleProcessResult.Success;
            if (ralvidorEventId == Guid.Empty || tourneyLevel == TournamentLevel.None)
            {
                result.ResultCode = (int)CycleProcessResult.Failed;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEventWithBypassCount(ralvidorEventId, tourneyLevel);
                    // Cycle details come from the service for the chosen level only.
                    result.CycleDetails = this.dataService.GetCycleReport(ralvidorEventId, tourneyLevel);

                   
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)CycleProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
            // The completion handler reads this level from the same object to name the report per
            // tournament level.
            result.tourneyLevel = tourneyLevel;
        }

        private void loadCycleTimeBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CycleTimeResult result = e.Result as CycleTimeResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource reportCycles = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Cycle",
                            result.CycleDetails);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);


                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(reportCycles);
                        sources.Add(eventInfo);




                        // Now create the views.
                        this.PrepareView(this.MakeReportName("CycleTime", result.tourneyLevel), "CycleTimeReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Cycle Data from the Database", result.Exception);
                        break;
                    }
            }
        }

        public void ShowMatchResults(TournamentLevel tourneyLevel)
        {
            this.LoadMatchResultsData(tourneyLevel);
        }

        private void LoadMatchResultsData(TournamentLevel tourneyLevel)
        {
            var argument = Tuple.Create(tourneyLevel);
            BackgroundWorker loadMatchResultsBW = new BackgroundWorker();
            loadMatchResultsBW.DoWork += this.loadMatchResultsBW_DoWork;
            loadMatchResultsBW.RunWorkerCompleted += this.loadMatchResultsBW_RunWorkerCompleted;
            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadMatchResultsBW.RunWorkerAsync(argument);
        }

        private void loadMatchResultsBW_DoWork(object sender, DoWorkEventArgs e)
        {
            MatchResultsReportResult result = new MatchResultsReportResult();
            var argument = e.Argument as Tuple<TournamentLevel>;
            TournamentLevel tourneyLevel = argument.Item1;
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)MatchResultsProcessResult.Success;
            if (ralvidorEventId == Guid.Empty || tourneyLevel == TournamentLevel.None)
            {
                result.ResultCode = (int)MatchResultsProcessResult.Failed;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEventWithBypassCount(ralvidorEventId, tourneyLevel);
                    // The match results schedule includes scores for the chosen level.
                    result.Schedule = this.dataService.MatchResultsSchedule(ralvidorEventId, tourneyLevel);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)MatchResultsProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
            // The level reaches the completion handler through the shared result object.
            result.tourneyLevel = tourneyLevel;
        }

        private void loadMatchResultsBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MatchResultsReportResult result = e.Result as MatchResultsReportResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource schedule = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Schedule",
                            result.Schedule);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(schedule);
                        sources.Add(eventInfo);


                        // Now create the views.
                        this.PrepareView(this.MakeReportName("MatchResults", result.tourneyLevel), "MatchResultsReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Schedule/Scores from the Database", result.Exception);
                        break;
                    }
            }
        }

        /// <summary>
        /// Displays the Team WPA list report for the current event.
        /// </summary>
        public void ShowTeamWPAList(bool hideKeys)
        {
            this.LoadTeamList(hideKeys);
        }

        private void LoadTeamList(bool hideKeys)
        {
            // The hideKeys flag is passed to the worker inside a Tuple<bool>, matching the cast in
            // DoWork.
            var argument = Tuple.Create(hideKeys);
            BackgroundWorker loadTeamsWorker = new BackgroundWorker();
            loadTeamsWorker.DoWork += this.loadTeamsWPAWorker_DoWork;
            loadTeamsWorker.RunWorkerCompleted += this.loadTeamsWPAWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadTeamsWorker.RunWorkerAsync(argument);
        }

        private void loadTeamsWPAWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TeamListWPAReportResult result = e.Result as TeamListWPAReportResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource teams = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_TeamWPA",
                            result.TeamWPAs);

                        ReportDataSource events = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(teams);
                        sources.Add(events);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("TeamWPA"), "TeamListWPAReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the WPA Data from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void loadTeamsWPAWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TeamListWPAReportResult result = new TeamListWPAReportResult();
            var argument = e.Argument as Tuple<bool>;
            bool hideKeys = argument.Item1;
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)TeamsWPAProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)TeamsWPAProcessResult.Failed;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEvent(ralvidorEventId);
                    // hideKeys is passed through to the service, which decides whether keys are
                    // included in the returned rows.
                    result.TeamWPAs = this.dataService.GetWPAsAndStatus(ralvidorEventId, hideKeys);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)TeamsWPAProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        /// <summary>
        /// Displays the Schedule by Team Report.
        /// </summary>
        public void ShowScheduleByTeamReport()
        {
            this.LoadScheduleByTeamList();
        }

        private void LoadScheduleByTeamList()
        {
            BackgroundWorker loadScheduleByTeamWorker = new BackgroundWorker();
            loadScheduleByTeamWorker.DoWork += this.loadScheduleByTeamWorker_DoWork;
            loadScheduleByTeamWorker.RunWorkerCompleted += this.loadScheduleByTeamWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadScheduleByTeamWorker.RunWorkerAsync();
        }

        private void loadScheduleByTeamWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ScheduleByTeamResult result = new ScheduleByTeamResult();

            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)ScheduleByTeamProcessResult.Success;

            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)ScheduleByTeamProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEvent(ralvidorEventId);
                    // The schedule by team report is always built from qualification matches.
                    result.Schedule = this.dataService.GetScheduleByTeam(ralvidorEventId, TournamentLevel.Qualification);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)ScheduleByTeamProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        private void loadScheduleByTeamWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ScheduleByTeamResult result = e.Result as ScheduleByTeamResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource schedule = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Schedule",
                            result.Schedule);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(schedule);
                        sources.Add(eventInfo);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("ScheduleByTeam", TournamentLevel.Qualification), "ScheduleReportByTeam", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Schedule Data from the Database", result.Exception);
                        break;
                    }
            }
        }
        #region Private Methods

        /// <summary>
        /// Display the Award list.
        /// </summary>
        public void ShowAwardReport()
        {
            this.LoadAwardList();
        }

        /// <summary>
        /// Callback for Worker Thread retrieve awards.
        /// </summary>
        /// <param name="sender">The BackgroundWorker Work item sendering the callback.</param>
        /// <param name="e">The event that contains the results.</param>
        private void loadAwardsBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AwardsResult result = e.Result as AwardsResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the single data source to send to the report.
                        ReportDataSource awards = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_Awards",
                            result.Awards);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(awards);
                        sources.Add(eventInfo);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("Awards"), "AwardListReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Award Data from the Database", result.Exception);
                        break;
                    }
            }
        }

        /// <summary>
        /// Kick off the Worker Thread to load awards for the Award Report.
        /// </summary>
        private void LoadAwardList()
        {
            BackgroundWorker loadAwardsBW = new BackgroundWorker();
            loadAwardsBW.DoWork += new DoWorkEventHandler(loadAwardsBW_DoWork);
            loadAwardsBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadAwardsBW_RunWorkerCompleted);

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            loadAwardsBW.RunWorkerAsync();
        }

        /// <summary>
        /// Worker for loading all of the awards of the current event.
        /// </summary>
        /// <param name="sender">The calling BW</param>
        /// <param name="e">The arguments for the download (the data addresses).</param>
        private void loadAwardsBW_DoWork(object sender, DoWorkEventArgs e)
        {
            // Use a single data type to store all of the results.
            AwardsResult result = new AwardsResult();
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)AwardsProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)AwardsProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEvent(ralvidorEventId);
                    // A null day loads award assignments for every day, unlike the award script,
                    // which passes a single day.
                    result.Awards = this.dataService.GetAwardAssignments(ralvidorEventId, null);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)AwardsProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        /// <summary>
        /// Displays the ranking report for the current event.
        /// </summary>
        public void ShowRankingReport()
        {
            this.LoadRankings();
        }

        public void LoadRankings()
        {
            BackgroundWorker loadRanksWorker = new BackgroundWorker();
            loadRanksWorker.DoWork += this.loadRanksWorker_DoWork;
            loadRanksWorker.RunWorkerCompleted += this.loadRanksWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadRanksWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Handles the workItem completion for loading the Rankings.
        /// </summary>
        /// <param name="sender">The BW that initiated the work.</param>
        /// <param name="e">The arguments with the work item.</param>
        private void loadRanksWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RankDataResult result = e.Result as RankDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource ranks = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_TeamRanking",
                            result.Ranks);

                        ReportDataSource eventDetails = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(ranks);
                        sources.Add(eventDetails);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("Rankings", TournamentLevel.Qualification), "RankingReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load the Team Rankings from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void loadRanksWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            RankDataResult result = new RankDataResult();

            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)RankProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)RankProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEventWithQualMatchProgress(ralvidorEventId);
                    // Qualification rankings feed the standard ranking report, while playoff
                    // alliance rankings use a separate worker.
                    result.Ranks = this.dataService.GetEventQualRankings(ralvidorEventId);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)RankProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        /// <summary>
        /// Displays the schedule report for the current event.
        /// </summary>
        public void ShowScheduleReport(TournamentLevel tourneyLevel)
        {
            this.LoadScheduleList(tourneyLevel);
        }

        private void LoadScheduleList(TournamentLevel tourneyLevel)
        {

            var argument = Tuple.Create(tourneyLevel);
            BackgroundWorker loadScheduleWorker = new BackgroundWorker();
            loadScheduleWorker.DoWork += this.loadScheduleWorker_DoWork;
            loadScheduleWorker.RunWorkerCompleted += this.loadScheduleWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadScheduleWorker.RunWorkerAsync(argument);
        }

        private void loadScheduleWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ScheduleDataResult result = e.Result as ScheduleDataResult;
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource schedule = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_ScheduleDetail",
                            result.Schedule);

                        ReportDataSource eventInfo = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.Event);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(eventInfo);
                        sources.Add(schedule);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("Schedule", result.tourneyLevel), "ScheduleReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowError("Unable to Load Schedule and Event from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void loadScheduleWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ScheduleDataResult result = new ScheduleDataResult();
            // Get the arguments to the workitem.
            var argument = e.Argument as Tuple<TournamentLevel>;
            TournamentLevel tourneyLevel = argument.Item1;
            Guid ralvidorEventId = this.systemService.CurrentlyActiveRALVIDOREventId;

            result.ResultCode = (int)ScheduleProcessResult.Success;
            if (ralvidorEventId == Guid.Empty)
            {
                result.ResultCode = (int)ScheduleProcessResult.FailedNoEvent;
            }
            else
            {
                // Try to load the data now from the data service and handle results and errors.
                try
                {
                    result.Event = this.dataService.GetSingleEventWithScheduleInfo(ralvidorEventId, tourneyLevel);
                    // The schedule and its event header are both filtered by the same level.
                    result.Schedule = this.dataService.GetSchedule(ralvidorEventId, tourneyLevel);
                }
                catch (Exception ex)
                {
                    result.ResultCode = (int)ScheduleProcessResult.Failed;
                    result.Exception = ex;
                }
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
            // The report name suffix (Practice, Quals, Playoffs) comes from this level in the
            // completion handler.
            result.tourneyLevel = tourneyLevel;
        }

        /// <summary>
        /// Displays the Team list report for the current season, or the current event if appropriate.
        /// </summary>
        /// <param name="activeEventOnly">Whether to filter on only teams at the current event.</param>
        public void ShowTeamList(bool activeEventOnly)
        {
            Guid activeRALVIDOREventId = new Guid();
            if (activeEventOnly)
            {
                activeRALVIDOREventId = this.systemService.CurrentlyActiveRALVIDOREventId;
            }

            // With activeEventOnly false, the id stays at the default Guid and selects the
            // season-wide list.
            this.LoadTeamList(activeRALVIDOREventId);
        }

        private void LoadTeamList(Guid RALVIDOREventId)
        {
            BackgroundWorker loadTeamsWorker = new BackgroundWorker();
            loadTeamsWorker.DoWork += this.loadTeamsWorker_DoWork;
            loadTeamsWorker.RunWorkerCompleted += this.loadTeamsWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            var arguments = new Tuple<Guid>(RALVIDOREventId);
            loadTeamsWorker.RunWorkerAsync(arguments);
        }

        private void loadTeamsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TeamDataResult result = e.Result as TeamDataResult;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        ReportDataSource teams = new ReportDataSource(
                            "RALVIDOR_Infrastructure_Models_FilteredTeams",
                            result.Teams);

                        ReportDataSource eventsList = new ReportDataSource(
                            "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent",
                            result.ThisEvent);

                        List<ReportDataSource> sources = new List<ReportDataSource>();
                        sources.Add(teams);
                        sources.Add(eventsList);

                        // In this handler the busy indicator is cleared inside each branch rather
                        // than before the switch. A new branch must clear it too.
                        this.messageBox.ShowBusy(false);
                        ((IShellView)Application.Current.MainWindow).ShowBusy = false;

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("TeamList", TournamentLevel.None, result.CompetingTeamsOnly ? false : true), "TeamListReport", sources);

                        break;
                    }

                case 1:
                    {
                        this.messageBox.ShowBusy(false);
                        ((IShellView)Application.Current.MainWindow).ShowBusy = false;

                        // Show an error in the UI about the download a report.
                        this.messageBox.ShowError("Unable to Load the Teams from the Database", result.Exception);
                        break;
                    }
            }
        }

        private void loadTeamsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the arguments to the workitem.
            Tuple<Guid> argument = e.Argument as Tuple<Guid>;

            // Use a single data type to store all of the results.
            TeamDataResult result = new TeamDataResult
            {
                ResultCode = (int)TeamsProcessResult.Failed
            };
            try
            {
                // The default Guid (all zeros) selects the season-wide team list instead of one
                // event's teams. ShowTeamList passes that value whenever activeEventOnly is false.
                if (argument.Item1 != default(Guid))
                {
                    // Get list of all teams.
                    result.Teams = this.dataService.GetAllEventTeams(argument.Item1);

                    // Now get the current event.
                    result.ThisEvent = this.dataService.GetSingleEvent(argument.Item1);
                    result.CompetingTeamsOnly = true;
                }
                else
                {
                    // Get list all of the teams for the whole season.
                    result.Teams = this.dataService.GetAllSeasonTeams();
                    // The season-wide list has no real event, so a single placeholder event row
                    // supplies the report header name.
                    FIRSTEventViewModel fivm = new FIRSTEventViewModel { EventName = "All Registered Teams In Season" };
                    result.ThisEvent = new List<FIRSTEventViewModel> { fivm };
                    result.CompetingTeamsOnly = false;
                }



                result.ResultCode = (int)TeamsProcessResult.Success;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        /// <summary>
        /// Displays the Event list report for the current season.
        /// </summary>
        public void ShowEventList()
        {
            this.LoadEventList();
        }

        public void LoadEventList()
        {
            BackgroundWorker loadEventsWorker = new BackgroundWorker();
            loadEventsWorker.DoWork += this.loadEventsWorker_DoWork;
            loadEventsWorker.RunWorkerCompleted += this.loadEventsWorker_RunWorkerCompleted;

            this.messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            loadEventsWorker.RunWorkerAsync();
        }

        private void loadEventsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A direct cast is used here; any other result type throws instead of yielding null.
            FIRSTEventDataResult result = (FIRSTEventDataResult)e.Result;

            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            switch (result.ResultCode)
            {
                default:
                    {
                        // Set up the data sources to send to the report.
                        List<ReportDataSource> sources = new List<ReportDataSource>();

                        ReportDataSource eventsList = new ReportDataSource(
                            "RALVIDOR_Infrastructure_Models_FirstEvents",
                            result.Events);
                        sources.Add(eventsList);

                        // Now create the views.
                        this.PrepareView(this.MakeReportName("EventList", TournamentLevel.None, true), "EventListReport", sources);

                        break;
                    }

                case 1:
                    {
                        // Show an error in the UI about the download a report.
                        this.messageBox.ShowError("Unable to Get Event List", result.Exception);
                        break;
                    }
            }
        }

        /// <summary>
        /// Worker for loading all of the events of the season.
        /// </summary>
        /// <param name="sender">The calling BW</param>
        /// <param name="e">The arguments for the download (the data addresses).</param>
        private void loadEventsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Use a single data type to store all of the results.
            FIRSTEventDataResult result = new FIRSTEventDataResult
            {
                ResultCode = (int)EventProcessResult.Failed
            };

            try
            {
                // Season events do not depend on an active event, so no empty-id check comes
                // first.
                result.Events = this.dataService.GetAllSeasonEvents();
                result.ResultCode = (int)EventProcessResult.Success;

            }
            catch (Exception ex)
            {
                result.Exception = ex;
                e.Result = result;
            }
            

            // Send worker results back to UI using the Results property.
            e.Result = result;
        }

        #endregion Private Methods
    }
}
