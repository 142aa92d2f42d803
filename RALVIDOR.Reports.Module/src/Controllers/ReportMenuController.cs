/*
 * Drives the reports menu by placing a ReportMenu view in the region named "MainRegion" and
 * exposing ICommand properties whose handlers each forward one call to an IReportController.
 * OnOpenReportMenu has to run before any handler fires, because it begins the Autofac child
 * lifetime scope from which every handler resolves the report controller. Close undoes this in
 * turn: it removes the view, closes the controller and disposes the scope. The commands share an
 * enable check that always returns true, so they never gate anything themselves. Only the team WPA
 * list with keys asks for elevated access before it opens.
 */
using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Reports.Module.Interfaces;
using RALVIDOR.Reports.Module.ViewModels;
using RALVIDOR.Reports.Module.Views;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Reports.Module.Controllers
{
    public class ReportMenuController : IReportMenuController
    {
        /// <summary>
        /// Used to find the region named "MainRegion", where the menu view is added, activated and
        /// removed.
        /// </summary>
        private IRegionManager regionManager;
        /// <summary>
        /// Shows the refusal message when the elevated-access prompt for the WPA list fails.
        /// </summary>
        private IMessageBoxService messageBox;
        /// <summary>
        /// Supplies the FTARestricted prompt whose Boolean result decides whether the team WPA list
        /// with keys opens.
        /// </summary>
        private IPromptBoxService promptBox;
        /// <summary>
        /// The scope injected at construction. Each child scope begins from it, so the menu view
        /// and report controller are resolved one level below it.
        /// </summary>
        private ILifetimeScope parentScope;
        /// <summary>
        /// Null until the first OnOpenReportMenu, and again after Close. All handlers dereference
        /// it.
        /// </summary>
        private ILifetimeScope childScope;
        /// <summary>
        /// Typed for this controller by the constructor parameter. It records the start and end of
        /// OnOpenReportMenu.
        /// </summary>
        private readonly ILogger logger;       
        /// <summary>
        /// These command properties get their DelegateCommand instances in the constructor. Their
        /// setters are private, so outside code can only read them.
        /// </summary>
        public ICommand ShowEventList { get; private set; }
        public ICommand ShowTeamList { get; private set; }
        public ICommand ShowAwardEligibility { get; private set; }
        public ICommand ShowTeamListActiveEvent { get; private set; }
        public ICommand ShowSchedulePractice { get; private set; }
        public ICommand ShowScheduleQualification { get; private set; }
        public ICommand ShowSchedulePlayoff { get; private set; }
        public ICommand ShowBracket { get; private set; }
        public ICommand ShowAnnouncerQualification { get; private set; }
        public ICommand ShowAnnouncerPlayoff { get; private set; }
        public ICommand ShowScheduleByTeam { get; private set; }
        public ICommand ShowCMPAnnouncer { get; private set; }
        public ICommand ShowBypassReportPractice { get; private set; }
        public ICommand ShowBypassReportQualification { get; private set; }
        public ICommand ShowBypassReportPlayoff { get; private set; }
        public ICommand ShowCardsReportQualification { get; private set; }
        public ICommand ShowCardsReportPlayoff { get; private set; }
        public ICommand ShowBackupRobotsReport { get; private set; }
        public ICommand ShowRanking { get; private set; }
        public ICommand ShowRankingPlayoffs { get; private set; }
        public ICommand ShowDistrictRankingsForEvent { get; private set; }
        public ICommand ShowTeamWPAList { get; private set; }
        public ICommand ShowTeamWPAListNoKeys { get; private set; }
        public ICommand ShowMatchResultsQualification { get; private set; }
        public ICommand ShowMatchResultsPlayoff { get; private set; }
        public ICommand ShowCoupons { get; private set; }
        public ICommand ShowAwardList { get; private set; }
        public ICommand ShowAwardScriptDay1 { get; private set; }
        public ICommand ShowAwardScriptDay2 { get; private set; }
        public ICommand ShowWildcards { get; private set; }
        public ICommand ShowCycleTimeReportPractice { get; private set; }
        public ICommand ShowCycleTimeReportQualification { get; private set; }
        public ICommand ShowCycleTimeReportPlayoff { get; private set; }
        public ICommand ShowLineupCards { get; private set; }
        public ICommand ShowConnectionTestSigns { get; private set; }
        public ICommand ShowHeadRefTracking { get; private set; }

        /// <summary>
        /// Only stores the injected services and builds the commands. No scope or view is created
        /// here, so no handler can run until OnOpenReportMenu has begun the child scope.
        /// </summary>
        public ReportMenuController(IRegionManager regionManagerParam,
            IMessageBoxService messageBoxParam,
            IPromptBoxService promptBoxParam,
            ILifetimeScope scopeParam,
            ILogger<ReportMenuController> loggerParam)
        {
            this.regionManager = regionManagerParam;
            this.messageBox = messageBoxParam;
            this.promptBox = promptBoxParam;
            this.parentScope = scopeParam;
            this.logger = loggerParam;

            // CanRunReports is the enable check for each command, and it returns true. The
            // handler's own logic, such as the WPA prompt, is therefore the only gate.
            ShowSchedulePractice = new DelegateCommand(OnShowSchedulePractice, CanRunReports);
            ShowScheduleQualification = new DelegateCommand(OnShowScheduleQualification, CanRunReports);
            ShowSchedulePlayoff = new DelegateCommand(OnShowSchedulePlayoff, CanRunReports);
            ShowBracket = new DelegateCommand(OnShowBracket, CanRunReports);

            ShowBypassReportPractice = new DelegateCommand(OnShowBypassReportPractice, CanRunReports);
            ShowBypassReportQualification = new DelegateCommand(OnShowBypassReportQualification, CanRunReports);
            ShowBypassReportPlayoff = new DelegateCommand(OnShowBypassReportPlayoff, CanRunReports);

            ShowCardsReportQualification = new DelegateCommand(OnShowCardsReportQualification, CanRunReports);
            ShowCardsReportPlayoff = new DelegateCommand(OnShowCardsReportPlayoff, CanRunReports);

            ShowRanking = new DelegateCommand(OnShowRanking, CanRunReports);
            ShowRankingPlayoffs = new DelegateCommand(OnShowRankingPlayoffs, CanRunReports);
            ShowDistrictRankingsForEvent = new DelegateCommand(OnShowDistrictRankingsForEvent, CanRunReports);
            ShowAnnouncerQualification = new DelegateCommand(OnShowAnnouncerQualification, CanRunReports);
            ShowAnnouncerPlayoff = new DelegateCommand(OnShowAnnouncerPlayoff, CanRunReports);
            ShowEventList = new DelegateCommand(OnShowEventList, CanRunReports);
            ShowTeamList = new DelegateCommand(OnShowTeamList, CanRunReports);
            ShowTeamListActiveEvent = new DelegateCommand(OnShowTeamListActiveEvent, CanRunReports);
            ShowTeamWPAList = new DelegateCommand(OnShowTeamWPAList, CanRunReports);
            ShowTeamWPAListNoKeys = new DelegateCommand(OnShowTeamWPAListNoKeys, CanRunReports);
            ShowMatchResultsQualification = new DelegateCommand(OnShowMatchResultsQualification, CanRunReports);
            ShowMatchResultsPlayoff = new DelegateCommand(OnShowMatchResultsPlayoff, CanRunReports);
            ShowScheduleByTeam = new DelegateCommand(OnShowScheduleByTeam, CanRunReports);
            ShowAwardList = new DelegateCommand(OnShowAwardList, CanRunReports);
            ShowAwardScriptDay1 = new DelegateCommand(OnShowAwardScriptDay1, CanRunReports);
            ShowAwardScriptDay2 = new DelegateCommand(OnShowAwardScriptDay2, CanRunReports);
            ShowAwardEligibility = new DelegateCommand(OnShowAwardEligibility, CanRunReports);
            ShowWildcards = new DelegateCommand(OnShowWildcards, CanRunReports);
            ShowCoupons = new DelegateCommand(OnShowCoupons, CanRunReports);
            ShowLineupCards = new DelegateCommand(OnShowLineupCards, CanRunReports);
            // The property and handler names differ here (Report versus List). Both lead to
            // ShowBackupRobotList.
            ShowBackupRobotsReport = new DelegateCommand(OnShowBackupRobotsList, CanRunReports);
            ShowConnectionTestSigns = new DelegateCommand(OnShowConnectionTestSigns, CanRunReports);
            ShowHeadRefTracking = new DelegateCommand(OnShowHeadRefTracking, CanRunReports);


            // The cycle-time commands cover all three levels: Practice, Qualification and Playoff.
            ShowCycleTimeReportPractice = new DelegateCommand(OnShowCycleTimeReportPractice, CanRunReports);
            ShowCycleTimeReportQualification = new DelegateCommand(OnShowCycleTimeReportQualification, CanRunReports);
            ShowCycleTimeReportPlayoff = new DelegateCommand(OnShowCycleTimeReportPlayoff, CanRunReports);
        }

        /// <summary>
        /// Tears down in order: the view leaves the region first, then the report controller from
        /// the child scope is closed, then that scope is disposed. A second call finds no view and
        /// a null scope, so it skips both steps.
        /// </summary>
        public void Close()
        {
            IRegion mainRegion = regionManager.Regions["MainRegion"];
            // Looks the view up by the same key OnOpenReportMenu adds it under, the full type name
            // of ReportMenu. Changing one key without the other would leave the old view in the
            // region.
            object view = mainRegion.GetView(typeof(ReportMenu).FullName);
            if (view != null) mainRegion.Remove(view);
            if (childScope != null)
            {
                // The controller is resolved and closed before Dispose, because Autofac refuses to
                // resolve from a lifetime scope once it is disposed.
                var controller = childScope.Resolve<IReportController>();
                controller.Close();
                childScope.Dispose();
                // Clearing the field makes the next OnOpenReportMenu begin a fresh scope, from
                // which a new view and controller are resolved.
                childScope = null;
            }
            GC.Collect();
        }

        /// <summary>
        /// Empty. The scope and view are set up lazily by OnOpenReportMenu instead.
        /// </summary>
        public void Initialize()
        { }

        /// <summary>
        /// Each handler resolves IReportController when it runs, not at construction. After a Close
        /// and reopen, it therefore uses whatever the new scope provides.
        /// </summary>
        private void OnShowSchedulePractice()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            // The TournamentLevel argument is the only difference between the three schedule
            // handlers.
            controller.ShowScheduleReport(TournamentLevel.Practice);
        }

        private void OnShowScheduleQualification()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowScheduleReport(TournamentLevel.Qualification);
        }

        private void OnShowSchedulePlayoff()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowScheduleReport(TournamentLevel.Playoff);
        }

        /// <summary>
        /// The bracket and schedule-by-team reports take no level argument.
        /// </summary>
        private void OnShowBracket()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowBracketReport();
        }

        private void OnShowScheduleByTeam()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowScheduleByTeamReport();
        }

        private void OnShowBypassReportPractice()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowBypassReport(TournamentLevel.Practice);
        }

        private void OnShowBypassReportQualification()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowBypassReport(TournamentLevel.Qualification);
        }

        private void OnShowBypassReportPlayoff()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowBypassReport(TournamentLevel.Playoff);
        }

        /// <summary>
        /// Card reports exist only for Qualification and Playoff. Unlike bypass and cycle time,
        /// there is no Practice variant here.
        /// </summary>
        private void OnShowCardsReportQualification()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowCardsReport(TournamentLevel.Qualification);
        }

        private void OnShowCardsReportPlayoff()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowCardsReport(TournamentLevel.Playoff);
        }
        private void OnShowCycleTimeReportPractice()
        {
            var controller = childScope.Resolve<IReportController>();
            controller.ShowCycleTimeReport(TournamentLevel.Practice);
        }
        private void OnShowCycleTimeReportQualification()
        {
            var controller = childScope.Resolve<IReportController>();
            controller.ShowCycleTimeReport(TournamentLevel.Qualification);
        }
        private void OnShowCycleTimeReportPlayoff()
        {
            var controller = childScope.Resolve<IReportController>();
            controller.ShowCycleTimeReport(TournamentLevel.Playoff);
        }

        /// <summary>
        /// Announcer and match-result reports, like cards, are offered for Qualification and
        /// Playoff only.
        /// </summary>
        private void OnShowAnnouncerQualification()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowAnnouncerReport(TournamentLevel.Qualification);
        }

        private void OnShowAnnouncerPlayoff()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowAnnouncerReport(TournamentLevel.Playoff);
        }

        private void OnShowMatchResultsQualification()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowMatchResults(TournamentLevel.Qualification);
        }

        private void OnShowMatchResultsPlayoff()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowMatchResults(TournamentLevel.Playoff);
        }

        private void OnShowRanking()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowRankingReport();
        }

        /// <summary>
        /// Playoff ranking has its own controller method rather than a TournamentLevel argument.
        /// </summary>
        private void OnShowRankingPlayoffs()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowPlayoffRankingReport();
        }

        private void OnShowDistrictRankingsForEvent()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowDistrictRankingsForEventReport();
        }

        /// <summary>
        /// Opens the report with hideKeys false only when the FTARestricted prompt returns true.
        /// Otherwise nothing is resolved and an error box is shown instead.
        /// </summary>
        private void OnShowTeamWPAList()
        {
            if (promptBox.Prompt(PromptBoxTypes.FTARestricted, false))
            {
                IReportController controller = childScope.Resolve<IReportController>();
                controller.ShowTeamWPAList(false);
            }
            else
            {
                // The Exception is created only to carry the text into ShowError. It is never
                // thrown.
                messageBox.ShowError("Elevated Access Required", new Exception("Unauthorized"));
            }
        }

        /// <summary>
        /// Asks for no prompt. Passing hideKeys true requests the variant with keys left out, which
        /// needs no elevated access here.
        /// </summary>
        private void OnShowTeamWPAListNoKeys()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowTeamWPAList(true);
        }

        private void OnShowConnectionTestSigns()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowConnectionTestSignReport();
        }

        private void OnShowBackupRobotsList()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowBackupRobotList();
        }

        private void OnShowHeadRefTracking()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowHrTracking();
        }

        private void OnShowAwardList()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowAwardReport();
        }

        /// <summary>
        /// AwardDayType selects the script day. One and Two are the only values used.
        /// </summary>
        private void OnShowAwardScriptDay1()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowAwardScriptReport(AwardDayType.One);
        }

        private void OnShowAwardScriptDay2()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowAwardScriptReport(AwardDayType.Two);
        }

        private void OnShowAwardEligibility()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowAwardEligibilityReport();
        }

        private void OnShowWildcards()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowWildcards();
        }

        private void OnShowCoupons()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowCouponReport();
        }

        private void OnShowLineupCards()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowLineupCardReport();
        }

        /// <summary>
        /// Passes activeEventOnly false. The next handler is identical apart from passing true.
        /// </summary>
        private void OnShowTeamList()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowTeamList(false);
        }

        private void OnShowTeamListActiveEvent()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowTeamList(true);
        }

        private void OnShowEventList()
        {
            IReportController controller = childScope.Resolve<IReportController>();
            controller.ShowEventList();
        }
        /// <summary>
        /// Opens or re-shows the menu. It ensures a child scope, closes the scope's report
        /// controller, finds or creates the ReportMenu view, refreshes report availability on its
        /// view model, then activates the view. A repeat call while the menu is open reuses the
        /// same scope and view.
        /// </summary>
        public void OnOpenReportMenu()
        {
            logger.LogInformation("Reports OnOpenReportMenu() Begin");
            // A scope begins only when none exists, so repeated opens share one scope until Close
            // disposes it.
            if (childScope == null)
            {
                childScope = parentScope.BeginLifetimeScope();
            }
            var controller = childScope.Resolve<IReportController>();
            // Close is sent to the report controller on every open, including the first, when
            // nothing has yet been shown.
            controller.Close();
            IRegion mainRegion = regionManager.Regions["MainRegion"];
            // The cast assumes anything held under this key is a FrameworkElement. A non-null view
            // of another type throws InvalidCastException.
            FrameworkElement view = (FrameworkElement)mainRegion.GetView(typeof(ReportMenu).FullName);
            if (view == null)
            {
                // Resolving the view from the child scope ties its lifetime to that scope. It is
                // added under the same full type name that Close looks up.
                view = childScope.Resolve<ReportMenu>();
                mainRegion.Add(view, typeof(ReportMenu).FullName);
            }
            // The DataContext must be a ReportMenuViewModel or null. Another type throws
            // InvalidCastException here, and null fails on the next line.
            var viewModel = (ReportMenuViewModel)view.DataContext;
            // Runs on every open, not only when the view is first created, so availability is
            // rechecked each time the menu appears.
            viewModel.CheckReportAvailability();
            // Activation comes after the availability refresh, so the view becomes active with its
            // state already updated.
            mainRegion.Activate(view);

            logger.LogInformation("Reports OnOpenReportMenu() End");
        }

        /// <summary>
        /// Shared enable check for the commands. Because it returns true, CanExecute never changes
        /// and no command is ever disabled.
        /// </summary>
        private bool CanRunReports()
        {
            bool retval = true;
            return retval;
        }

    }
}
