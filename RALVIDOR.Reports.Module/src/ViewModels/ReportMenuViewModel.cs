/*
 * Supplies the report menu with its commands and with flags that say which groups of reports can
 * run. The commands are taken once, at construction, from the menu controller. The flags stay
 * false until CheckReportAvailability is called; it reads the active event from the system service
 * and asks the reports service whether each tournament level has a playable schedule. Every flag
 * is a Prism bindable property, so the menu's bindings update when a check changes it.
 */
namespace RALVIDOR.Reports.Module.ViewModels;

using Interfaces;
using System.Windows.Input;
using Prism.Mvvm;
using Prism.Commands;
using Common.Base.Enums;
using Contract.Interfaces;

/// <summary>
/// Defines the <see cref="ReportMenuViewModel" />.
/// </summary>
public class ReportMenuViewModel: BindableBase
{
    /// <summary>
    /// Source of every command exposed below; it is registered as a single instance, so all menu
    /// view models share its command objects.
    /// </summary>
    private readonly IReportMenuController controller;
    /// <summary>
    /// Describes the currently active event: whether one exists, its tournament type and its
    /// alliance selection type.
    /// </summary>
    private readonly ISystemBaseDataService systemService;
    /// <summary>
    /// Answers whether a tournament level has a playable schedule.
    /// </summary>
    private readonly IReportsDataService service;

    /// <summary>
    /// Backing fields for the availability flags; each starts false and changes only through
    /// CheckReportAvailability or the public setters.
    /// </summary>
    private bool canRunPracticeReports;
    private bool canRunQualReports;
    private bool canRunPlayoffReports;
    private bool canRunCmpPlayoffReports;
    private bool canRunDistrictRankingEventReports;

    /// <summary>
    /// Defines the hasCurrentlyActiveEvent.
    /// </summary>
    private bool hasCurrentlyActiveEvent;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportMenuViewModel"/> class.
    /// </summary>
    /// <param name="controllerParam">The controllerParam<see cref="IReportMenuController"/>.</param>
    /// <param name="systemServiceParam">The systemServiceParam<see cref="ISystemBaseDataService"/>.</param>
    /// <param name="serviceParam">The serviceParam<see cref="IReportsDataService"/>.</param>
    public ReportMenuViewModel(IReportMenuController controllerParam, ISystemBaseDataService systemServiceParam, IReportsDataService serviceParam)
    {
        // Dependencies are stored before the commands are read, and no availability check runs
        // here, so a freshly built menu shows every flag false until CheckReportAvailability is
        // called.
        this.controller = controllerParam;
        this.systemService = systemServiceParam;
        this.service = serviceParam;

        // Each command is copied by reference from the controller, so executing it runs the
        // controller's handler; changing what a menu item does means changing the controller
        // rather than this class.
        this.ShowAnnouncerQualification = this.controller.ShowAnnouncerQualification;
        this.ShowAnnouncerPlayoff = this.controller.ShowAnnouncerPlayoff;
        this.ShowSchedulePractice = this.controller.ShowSchedulePractice;
        this.ShowScheduleQualification = this.controller.ShowScheduleQualification;
        this.ShowSchedulePlayoff = this.controller.ShowSchedulePlayoff;
        this.ShowBracket = this.controller.ShowBracket;
        this.ShowTeamList = this.controller.ShowTeamList;
        this.ShowTeamListActiveEvent = this.controller.ShowTeamListActiveEvent;
        this.ShowEventList = this.controller.ShowEventList;
        this.ShowAwardEligibility = this.controller.ShowAwardEligibility;
        this.ShowRanking = this.controller.ShowRanking;
        this.ShowRankingPlayoffs = this.controller.ShowRankingPlayoffs;
        this.ShowDistrictRankingsForEvent = this.controller.ShowDistrictRankingsForEvent;
        this.ShowBypassReportPractice = this.controller.ShowBypassReportPractice;
        this.ShowBypassReportQualification = this.controller.ShowBypassReportQualification;
        this.ShowBypassReportPlayoff = this.controller.ShowBypassReportPlayoff;
        this.ShowCardsReportQualification = this.controller.ShowCardsReportQualification;
        this.ShowCardsReportPlayoff = this.controller.ShowCardsReportPlayoff;
        this.ShowBackupRobotsReport = this.controller.ShowBackupRobotsReport;
        this.ShowTeamWPAList = this.controller.ShowTeamWPAList;
        this.ShowTeamWPAListNoKeys = this.controller.ShowTeamWPAListNoKeys;
        this.ShowMatchResultsQualification = this.controller.ShowMatchResultsQualification;
        this.ShowMatchResultsPlayoff = this.controller.ShowMatchResultsPlayoff;
        this.ShowScheduleByTeam = this.controller.ShowScheduleByTeam;
        this.ShowCoupons = this.controller.ShowCoupons;
        this.ShowCycleTimeReportPractice = this.controller.ShowCycleTimeReportPractice;
        this.ShowCycleTimeReportQualification = this.controller.ShowCycleTimeReportQualification;
        this.ShowCycleTimeReportPlayoff = this.controller.ShowCycleTimeReportPlayoff;
        this.ShowAwardList = this.controller.ShowAwardList;
        this.ShowAwardScriptDay1 = this.controller.ShowAwardScriptDay1;
        this.ShowAwardScriptDay2 = this.controller.ShowAwardScriptDay2;
        this.ShowWildcards = this.controller.ShowWildcards;
        this.ShowLineupCards = this.controller.ShowLineupCards;
        this.ShowConnectionTestSigns = this.controller.ShowConnectionTestSigns;
        this.ShowHeadRefTracking = this.controller.ShowHeadRefTracking;
    }

    /// <summary>
    /// Gets the ShowEventList.
    /// </summary>
    public ICommand ShowEventList { get; private set; }

    /// <summary>
    /// Gets the ShowAwardEligibility.
    /// </summary>
    public ICommand ShowAwardEligibility { get; private set; }

    /// <summary>
    /// Gets the ShowTeamList.
    /// </summary>
    public ICommand ShowTeamList { get; private set; }

    /// <summary>
    /// Gets the ShowTeamListActiveEvent.
    /// </summary>
    public ICommand ShowTeamListActiveEvent { get; private set; }

    /// <summary>
    /// Gets the ShowRanking.
    /// </summary>
    public ICommand ShowRanking { get; private set; }
    /// <summary>
    /// Commands without summaries follow the same pattern as those above: a binding target assigned
    /// once in the constructor.
    /// </summary>
    public ICommand ShowRankingPlayoffs { get; private set; }

    public ICommand ShowDistrictRankingsForEvent { get; private set; }

    /// <summary>
    /// Gets the ShowSchedule.
    /// </summary>
    public ICommand ShowSchedulePractice { get; private set; }
    public ICommand ShowScheduleQualification { get; private set; }
    public ICommand ShowSchedulePlayoff { get; private set; }
    public ICommand ShowBracket { get; private set; }
    public ICommand ShowScheduleByTeam { get; private set; }
    public ICommand ShowAnnouncerQualification { get; private set; }
    public ICommand ShowAnnouncerPlayoff { get; private set; }
    public ICommand ShowTeamWPAList { get; private set; }
    public ICommand ShowTeamWPAListNoKeys { get; private set; }

    /// <summary>
    /// Gets the ShowBypassReport.
    /// </summary>
    public ICommand ShowBypassReportPractice { get; private set; }
    public ICommand ShowBypassReportQualification { get; private set; }
    public ICommand ShowBypassReportPlayoff { get; private set; }

    /// <summary>
    /// Gets the ShowCardsReport.
    /// </summary>
    public ICommand ShowCardsReportQualification { get; private set; }
    public ICommand ShowCardsReportPlayoff { get; private set; }

    public ICommand ShowBackupRobotsReport { get; private set; }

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
    /// SetProperty stores the value and raises PropertyChanged only when it differs from the
    /// current one, so repeated checks with unchanged results cause no UI refresh.
    /// </summary>
    public bool CanRunPracticeReports
    {
        get => canRunPracticeReports;
        set => this.SetProperty(ref canRunPracticeReports, value);
    }
    public bool CanRunQualReports
    {
        get => canRunQualReports;
        set => this.SetProperty(ref canRunQualReports, value);
    }
    public bool CanRunPlayoffReports
    {
        get => canRunPlayoffReports;
        set => this.SetProperty(ref canRunPlayoffReports, value);
    }
    /// <summary>
    /// Exposed under a longer name than its backing field; bindings must use this property name.
    /// </summary>
    public bool CanRunChampionshipPlayoffReports
    {
        get => canRunCmpPlayoffReports;
        set => this.SetProperty(ref canRunCmpPlayoffReports, value);
    }
    public bool CanRunDistrictRankingEventReports
    {
        get => canRunDistrictRankingEventReports;
        set => this.SetProperty(ref canRunDistrictRankingEventReports, value);
    }

    /// <summary>
    /// Recomputes all availability flags from the current event; call it whenever the active event
    /// or its schedules may have changed, since the view model does not track those changes itself.
    /// </summary>
    public void CheckReportAvailability()
    {
        // With no active event, the else branch clears every flag, including
        // HasCurrentlyActiveEvent, so all report groups are disabled.
        if (systemService.CurrentlyActiveEvent)
        {
            // Each level is checked independently, so an event whose qualification schedule is
            // playable but whose playoff schedule is not yields CanRunQualReports true and
            // CanRunPlayoffReports false.
            this.CanRunPlayoffReports = service.TournamentLevelHasPlayableSchedule(TournamentLevel.Playoff);
            this.CanRunQualReports = service.TournamentLevelHasPlayableSchedule(TournamentLevel.Qualification);
            this.CanRunPracticeReports = service.TournamentLevelHasPlayableSchedule(TournamentLevel.Practice);

            // Reads the backing field just set on the line above, so it holds the playoff result.
            // The championship flag is evaluated only when playoffs are playable; otherwise this
            // step leaves it at whatever value it had before.
            if (canRunPlayoffReports)
            {
                // True only for the four-team alliance selection type; any other type sets it
                // false, so this flag never rests on playoff playability alone.
                this.CanRunChampionshipPlayoffReports = systemService.CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam;
            }

            // District rankings are allowed only for district events and district championships
            // (plain, with levels, division); any other type disables them.
            this.CanRunDistrictRankingEventReports = systemService.CurrentlyActiveTournamentType == TournamentType.DistrictEvent
                                                     || systemService.CurrentlyActiveTournamentType == TournamentType.DistrictChampionship
                                                     || systemService.CurrentlyActiveTournamentType == TournamentType.DistrictChampionshipWithLevels
                                                     || systemService.CurrentlyActiveTournamentType == TournamentType.DistrictChampionshipDivision;

            // Set last in the active branch, after all other flags, so anything reacting to this
            // change sees the other flags already updated.
            this.HasCurrentlyActiveEvent = true;
        }
        else
        {
            this.CanRunPlayoffReports = false;
            this.CanRunQualReports = false;
            this.CanRunPracticeReports = false;
            this.CanRunChampionshipPlayoffReports = false;
            this.CanRunDistrictRankingEventReports = false;
            this.HasCurrentlyActiveEvent = false;
        }
    }

    /// <summary>
    /// Reflects the system service's active-event state as of the last CheckReportAvailability
    /// call, not live.
    /// </summary>
    public bool HasCurrentlyActiveEvent
    {
        get => hasCurrentlyActiveEvent;
        set => this.SetProperty(ref hasCurrentlyActiveEvent, value);
    }
}
