/*
 * Serves the report pages and answers the report viewer's processing calls. For each report it
 * picks an embedded report definition and fills it with data for the currently active event. A
 * POST to Reports/PostReportAction stores the client's CustomData parameters in reportParams and
 * passes the request to ReportHelper.ProcessReport with this controller and the memory cache. The
 * report library then calls OnInitReportOptions, which loads the definition stream, and
 * OnReportLoaded, which attaches data sources, through the IReportController interface. Both
 * callbacks read reportParams[0]["reportType"], so the parameters must be stored before processing
 * starts. Each Prepare method checks the event id, queries IReportsDataService, adds named data
 * sources through AddReportDataSourcesTo, and wraps any failure in an Exception with a
 * report-specific message.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using Syncfusion.Reporting.Web;
using Syncfusion.Reporting.Web.ReportViewer;
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Reporting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Caching.Memory;

namespace RALVIDOR.FieldServer.Web.Controllers {
  /// <summary>
  /// Implements IReportController so that ReportHelper can call back into this instance while it
  /// processes a report request. Because of that, the callbacks share state with the action that
  /// started processing, chiefly reportParams.
  /// </summary>
  public class ReportsController : Controller, IReportController {
    /// <summary>
    /// Passed to every ReportHelper call, both for report processing and for resource lookups.
    /// </summary>
    private IMemoryCache cache;
    private ILogger logger;
    private IReportsDataService reportingDataService;
    private Func<FieldTypes, Uri, IRankingsDataService> rankingsDataService;
    private Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IEventBaseDataService> eventDataService;
    private IMatchDataService matchResultDataService;
    private ISettingsDataService settingsService;
    private readonly IEventWizardDataService eventWizardDataService;
    /// <summary>
    /// This factory is called with fieldType and primaryFieldUri at each use rather than once. It
    /// supplies the currently active event id, the alliance selection type and team registration
    /// records.
    /// </summary>
    private Func<FieldTypes, Uri, ISystemBaseDataService> systemBaseDataService;
    /// <summary>
    /// Both this and primaryFieldUri are read once, in the constructor, and then used as the
    /// arguments to the systemBaseDataService factory.
    /// </summary>
    private FieldTypes fieldType;
    private Uri primaryFieldUri;
    /// <summary>
    /// Parsed from the CustomData entry of the PostReportAction body. Only element 0 is read, and
    /// only its reportType property, by both report callbacks.
    /// </summary>
    JArray reportParams;

    public ReportsController(
      IReportsDataService reportingDataServiceParam,
      Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IEventBaseDataService> eventDataServiceParam,
      Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
      ISettingsDataService settingsServiceParam, IMemoryCache cacheParam,    
      ILogger<ReportsController> loggerParam, 
      IEventWizardDataService eventWizardDataService) {
        this.reportingDataService = reportingDataServiceParam;
      this.eventDataService = eventDataServiceParam;
      this.settingsService = settingsServiceParam;
      this.systemBaseDataService = systemServiceParam;
      this.eventWizardDataService = eventWizardDataService;
      this.cache = cacheParam;
      this.logger = loggerParam;

      // The settings are read once per controller instance, so a settings change applies only to
      // controllers created afterwards.
      this.fieldType = this.settingsService.FieldType;
      this.primaryFieldUri = new System.Uri($"http://{this.settingsService.PrimaryFieldConnectionString}");
    }

    [Route("/Reports")]
    public IActionResult Index() {
      return this.View();
    }

    [Route("Reports/{reportType}", Name = "Reports.ReportViewer")]
    public IActionResult ReportViewer(string reportType) {
      // The route value goes unchanged into the view model for the SFReportViewer view. Nothing
      // here checks it against the report types the callbacks recognise.
      var vm = new ReportsViewModel(){ReportType = reportType};
      return this.View("SFReportViewer", vm);
    }

    /// <summary>
    /// Method will be called when initializing the report options before start processing the report.
    /// </summary>
    [Route("Reports/PostReportAction")]
    [HttpPost]
    public object PostReportAction([FromBody] Dictionary<string, Object> jsonArray) {
      // The CustomData value must be a string holding a JSON array, otherwise the casts throw.
      // When the key is absent, reportParams is left as it was, which on a new controller instance
      // is null.
      if (jsonArray.ContainsKey("CustomData")) {
        reportParams = (JArray) Newtonsoft.Json.JsonConvert.DeserializeObject((string) jsonArray["CustomData"]);
      }
      // The whole body dictionary goes to ReportHelper along with this controller, so the library
      // can call OnInitReportOptions and OnReportLoaded on the same instance that holds
      // reportParams.
      return ReportHelper.ProcessReport(jsonArray, this, this.cache);
    }

    /// <summary>
    /// Event will be raised when initializing the report options before start processing the report.
    /// </summary>
    /// <param name="reportOption">options - Processing report option</param>
    public void OnInitReportOptions(ReportViewerOptions reportOption) {
      // Maps the client's reportType to the name of an embedded report definition. Several types
      // share one definition and differ only in the tournament level passed later in
      // OnReportLoaded. For example, CycleTimeReportPractice, CycleTimeReportQualification and
      // CycleTimeReportPlayoff all load CycleTimeReport.
      var options = (string) reportParams[0]["reportType"];
      System.IO.Stream embeddedResource = null;
      string fieldServerReportFileName = null;

      switch (options) {
        case "ScheduleReportPractice":
          fieldServerReportFileName = "ScheduleReport";
          break;
        case "ScheduleReportPlayoff":
          fieldServerReportFileName = "ScheduleReport";
          break;
        case "ScheduleReportQualification":
          fieldServerReportFileName = "ScheduleReport";
          break;
        case "ScheduleReportByTeam":
          fieldServerReportFileName = "ScheduleReportByTeam";
          break;
        case "RankingReport":
          fieldServerReportFileName = "RankingReport";
          break;
        case "RankingPlayoffsReport":
          // Unlike the other cases, this one queries the active event, because the definition
          // depends on the event's alliance count. That query runs outside any try block, so a
          // failure reaches the report library unwrapped.
          fieldServerReportFileName = GetRankingPlayoffsReportFileName();
          break;
        case "CycleTimeReportPractice":
          fieldServerReportFileName = "CycleTimeReport";
          break;
        case "CycleTimeReportQualification":
          fieldServerReportFileName = "CycleTimeReport";
          break;
        case "CycleTimeReportPlayoff":
          fieldServerReportFileName = "CycleTimeReport";
          break;
        case "BypassReportPractice":
          fieldServerReportFileName = "BypassReport";
          break;
        case "BypassReportQualification":
          fieldServerReportFileName = "BypassReport";
          break;
        case "BypassReportPlayoff":
          fieldServerReportFileName = "BypassReport";
          break;
        case "AnnouncerReportQualification":
          // The level decides between the four-team and standard announcer layouts.
          // PrepareAnnouncerReport uses the same test, so the layout and its data agree.
          fieldServerReportFileName = GetAnnounceReportFileName(TournamentLevel.Qualification);
          break;
        case "AnnouncerReportPlayoff":
          fieldServerReportFileName = GetAnnounceReportFileName(TournamentLevel.Playoff);
          break;
        case "MatchResultsReportQualification":
          fieldServerReportFileName = "MatchResultsReport";
          break;
        case "MatchResultsReportPlayoff":
          fieldServerReportFileName = "MatchResultsReport";
          break;
        case "BracketReport":
          fieldServerReportFileName = "BracketReport";
          break;
        case "TeamListWPAReportNoKeys":
          // Only the no-keys variant of the WPA list is mapped. OnReportLoaded passes hideKeys as
          // true for the same type.
          fieldServerReportFileName = "TeamListWPAReport";
          break;
        case "ConnectionTestSignsReport":
          fieldServerReportFileName = "ConnectionTestSignsReport";
          break;
        case "HeadRefTrackingReport":
          fieldServerReportFileName = "HeadRefTrackingReport";
          break;
        case "CardsReportPlayoff":
          fieldServerReportFileName = "CardsReport";
          break;
        case "CardsReportQualification":
          fieldServerReportFileName = "CardsReport";
          break;
        case "BackupRobotsReport":
          fieldServerReportFileName = "BackupRobotsReport";
          break;
        case "CouponReport":
          fieldServerReportFileName = "CouponReport";
          break;
        case "TeamListActiveEvent":
          fieldServerReportFileName = "TeamListReport";
          break;
        case "DistrictRankingEventReport":
          fieldServerReportFileName = "DistrictRankingEventReport";
          break;
        case "LineupCardsReport":
          fieldServerReportFileName = "LineupCardsReport";
          break;
        case "EventListReport":
          fieldServerReportFileName = "EventListReport";
          break; 
        case "TeamListReport":
          fieldServerReportFileName = "TeamListReport";
          break;
        // An unrecognised reportType leaves the file name null, so the next block sets no stream
        // on the report model.
        default:
          break;
      }

      if (fieldServerReportFileName != null) {
        // The stream comes from RALVIDORReporting by definition name and is handed to the report
        // model, which reads the definition from it.
        embeddedResource = RALVIDORReporting.GetReportEmbeddedResource(reportEmbeddedResourceParam: fieldServerReportFileName);
        reportOption.ReportModel.Stream = embeddedResource;
      }
    }

    public void OnReportLoaded(ReportViewerOptions reportOption)
    {
      // The active event id is fetched once here and passed to every Prepare method;
      // PrepareEventListReport does not take it. This switch has no default, so an unrecognised
      // type adds no data sources.
      var options = (string) reportParams[0]["reportType"];
      var eventId = this.systemBaseDataService(this.fieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
      switch (options) {
        case "ScheduleReportPractice":
          this.PrepareScheduleReport(eventId, TournamentLevel.Practice, reportOption);
          break;
        case "ScheduleReportQualification":
          this.PrepareScheduleReport(eventId, TournamentLevel.Qualification, reportOption);
          break;
        case "ScheduleReportPlayoff":
          this.PrepareScheduleReport(eventId, TournamentLevel.Playoff, reportOption);
          break;
        case "ScheduleReportByTeam":
          this.PrepareScheduleReportByTeam(eventId, reportOption);
          break;
        case "RankingReport":
          this.PrepareRankingReport(eventId, reportOption);
          break;
        case "RankingPlayoffsReport":
          this.PrepareRankingPlayoffsReport(eventId, reportOption);
          break;
        case "CycleTimeReportPractice":
          this.PrepareCycleTimeReport(eventId, TournamentLevel.Practice, reportOption);
          break;
        case "CycleTimeReportQualification":
          this.PrepareCycleTimeReport(eventId, TournamentLevel.Qualification, reportOption);
          break;
        case "CycleTimeReportPlayoff":
          this.PrepareCycleTimeReport(eventId, TournamentLevel.Playoff, reportOption);
          break;
        case "BypassReportPractice":
          this.PrepareBypassReport(eventId, TournamentLevel.Practice, reportOption);
          break;
        case "BypassReportQualification":
          this.PrepareBypassReport(eventId, TournamentLevel.Qualification, reportOption);
          break;
        case "BypassReportPlayoff":
          this.PrepareBypassReport(eventId, TournamentLevel.Playoff, reportOption);
          break;
        case "AnnouncerReportQualification":
          this.PrepareAnnouncerReport(eventId, TournamentLevel.Qualification, reportOption);
          break;
        case "AnnouncerReportPlayoff":
          this.PrepareAnnouncerReport(eventId, TournamentLevel.Playoff, reportOption);
          break;
        case "MatchResultsReportQualification":
          this.PrepareMatchResultsReport(eventId, TournamentLevel.Qualification, reportOption);
          break;
        case "MatchResultsReportPlayoff":
          this.PrepareMatchResultsReport(eventId, TournamentLevel.Playoff, reportOption);
          break;
        case "BracketReport":
          this.PrepareBracketReport(eventId, reportOption);
          break;
        case "TeamListWPAReportNoKeys":
          // true is passed as hideKeys, matching the NoKeys suffix of the type, and is forwarded
          // to GetWPAsAndStatus.
          this.PrepareTeamListWpaReport(eventId, true, reportOption);
          break;
        case "ConnectionTestSignsReport":
          this.PrepareConnectionTestSignsReport(eventId, reportOption);
          break;
        case "HeadRefTrackingReport":
          this.PrepareHeadRefTrackingReport(eventId, reportOption);
          break;
        case "CardsReportPlayoff":
          this.PrepareCardsReport(eventId, TournamentLevel.Playoff, reportOption);
          break;
        case "CardsReportQualification":
          this.PrepareCardsReport(eventId, TournamentLevel.Qualification, reportOption);
          break;
        case "BackupRobotsReport":
          this.PrepareBackupRobotsReport(eventId, reportOption);
          break;
        case "CouponReport":
          this.PrepareCouponReport(eventId, reportOption);
          break;
        case "TeamListActiveEvent":
          // true limits the list to the active event's teams. TeamListReport below passes false
          // and gets every team in the season instead.
          this.PrepareTeamListReport(eventId, true, reportOption);
          break;
        case "DistrictRankingEventReport":
          this.PrepareDistrictRankingEventReport(eventId, reportOption);
          break;
        case "LineupCardsReport":
          this.PrepareLineupCardsReport(eventId, reportOption);
          break;
        case "EventListReport":
          this.PrepareEventListReport(reportOption);
          break;
        case "TeamListReport":
          this.PrepareTeamListReport(eventId, false, reportOption);
          break;
      }
    }

    /// <summary>
    /// Method will be called when initializing the report options for post report action.
    /// </summary>
    [HttpPost]
    public object PostFormReportAction() {
      // The dictionary is passed as null here, and reportParams is not set by this action, so the
      // callbacks rely on whatever reportParams already holds.
      return ReportHelper.ProcessReport(null, this, this.cache);
    }

    /// <summary>
    /// Method will be called from Model to load image
    /// </summary>
    [HttpGet]
    [Route("Reports/GetResource")]
    public object GetResource([FromQuery] ReportResource resource) {
      // Resource lookups go through the same cache instance as report processing, so the library
      // can find data it stored while processing the report.
      return ReportHelper.GetResource(resource, this, this.cache);
    }


    ////////
    // RALVIDOR REPORT PREP

    private void PrepareCycleTimeReport(Guid eventId, TournamentLevel tourneyLevel,
           ReportViewerOptions reportOption) {

      // The match test level (None) is rejected because the cycle and event queries are filtered
      // by level.
      if (eventId == Guid.Empty || tourneyLevel == TournamentLevel.None)
        throw (new Exception("Unable to Load the Cycle Data from the Database"));

      // Both queries are filtered by the same event and level. The event row comes from the
      // bypass-count variant, the same one the bypass and match results reports use.
      try {
        var firstEvent = this.reportingDataService.GetSingleEventWithBypassCount(eventId, tourneyLevel);
        var data = this.reportingDataService.GetCycleReport(eventId, tourneyLevel);
        // The report library binds each data source to the report's dataset with the same Name, so
        // these strings have to match the names used in the CycleTimeReport definition.
        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource{Name = "RALVIDOR_Contract_ViewModels_Reports_Cycle", Value = data},
          new ReportDataSource{Name = "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", Value = firstEvent});
      }
      catch (Exception ex) {
        // The original failure is kept as the inner exception, while the outer message names the
        // report that failed.
        throw (new Exception("Unable to Load the Cycle Data from the Database", ex));
      }
    }

    private void PrepareBypassReport(Guid RALVIDOREventId, TournamentLevel tourneyLevel,
      ReportViewerOptions reportOption) {

      // Like the cycle report, this rejects the None level as well as an empty event id. The
      // message is the same one used when a query fails.
      if (RALVIDOREventId == Guid.Empty || tourneyLevel == TournamentLevel.None)
        throw (new Exception("Unable to Load the Schedule and Bypass Data from the Database"));

      try {
        var firstEvent = this.reportingDataService.GetSingleEventWithBypassCount(RALVIDOREventId, tourneyLevel);

        // Each bypass schedule row describes one match, with six stations, and each station has a
        // team number and a "T" flag when that team was bypassed.
        var bypass = this.reportingDataService.GetBypassSchedule(RALVIDOREventId, tourneyLevel);

        // The per-team qualification match count is only queried when the schedule has rows. For
        // an empty schedule set is 0, nothing is counted, and AllRobotsPlayed stays true.
        var set = bypass.Count > 0 ? this.reportingDataService.GetQualMatchesPerTeam(RALVIDOREventId) : 0;

        var allRobotsPlayed = true;
        var details = new List<BypassDetailsViewModel>();
        var bypassHelper = new List<int>();

        // Adds a team number once for every station flagged "T". A flagged station with no team
        // number is skipped, so bypassHelper ends up with one entry per bypass occurrence.
        foreach (var line in bypass) {
          if (line.BlueStation1IsBypassed == "T") {
            if (line.BlueStation1TeamNumber != null) {
              bypassHelper.Add(line.BlueStation1TeamNumber.Value);
            }
          }
          if (line.BlueStation2IsBypassed == "T") {
            if (line.BlueStation2TeamNumber != null) {
              bypassHelper.Add(line.BlueStation2TeamNumber.Value);
            }
          }
          if (line.BlueStation3IsBypassed == "T") {
            if (line.BlueStation3TeamNumber != null) {
              bypassHelper.Add(line.BlueStation3TeamNumber.Value);
            }
          }
          if (line.RedStation1IsBypassed == "T") {
            if (line.RedStation1TeamNumber != null) {
              bypassHelper.Add(line.RedStation1TeamNumber.Value);
            }
          }
          if (line.RedStation2IsBypassed == "T") {
            if (line.RedStation2TeamNumber != null) {
              bypassHelper.Add(line.RedStation2TeamNumber.Value);
            }
          }
          if (line.RedStation3IsBypassed == "T") {
            if (line.RedStation3TeamNumber != null) {
              bypassHelper.Add(line.RedStation3TeamNumber.Value);
            }
          }
        }

        // bypassCounter ensures that each team is written only once, even though it appears in
        // bypassHelper once per bypass.
        var bypassCounter = new List<int>();
        var bypassTotalString = "";

        // Teams are walked in ascending order, and each new team's occurrences are counted. For
        // example, bypassHelper [254, 118, 118] gives "118 (2)   254 (1)   ". With set 2, the
        // count for 118 reaches 2, so AllRobotsPlayed becomes false.
        foreach (var team in bypassHelper.OrderBy(t => t)) {
          if (!bypassCounter.Contains(team)) {
            var count = bypassHelper.Count(t => t.Equals(team));
            bypassTotalString = bypassTotalString + team + " (" + count + ")   ";
            bypassCounter.Add(team);
            // A team bypassed at least as many times as its qualification match count makes the
            // flag false.
            if (count >= set) {
              allRobotsPlayed = false;
            }
          }
        }
        
        // A single summary row is produced. AllRobotsPlayed reads YES or NO only for Qualification
        // and N/A for every other level, even though the flag is computed either way.
        details.Add(new BypassDetailsViewModel {
          AllRobotsPlayed = tourneyLevel == TournamentLevel.Qualification
                ? allRobotsPlayed ? "YES" : "NO"
                : "N/A",

          TeamsAndBypassCount = bypassTotalString
        });

        // Three data sources are attached: the raw bypass schedule, the event header and the
        // one-row summary.
        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource{Name = "RALVIDOR_Contract_ViewModels_Reports_Bypass", Value = bypass},
          new ReportDataSource{Name = "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", Value = firstEvent},
          new ReportDataSource{Name = "RALVIDOR_Contract_ViewModels_Reports_BypassDetails", Value = details});
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Schedule and Bypass Data from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareScheduleReport(Guid ralvidorEventId, TournamentLevel tourneyLevel,
                     ReportViewerOptions reportOption) {

      // Unlike the cycle and bypass reports, the match test level (None) is not rejected here.
      // The level goes straight to the queries.
      if (ralvidorEventId == Guid.Empty)
        throw (new Exception("Unable to Load Schedule and Event from the Database"));

      try {
        // The event row comes from the schedule-info variant, filtered by the same level as the
        // schedule itself.
        var firstEvent = this.reportingDataService.GetSingleEventWithScheduleInfo(ralvidorEventId, tourneyLevel);

        var schedule = this.reportingDataService.GetSchedule(ralvidorEventId, tourneyLevel);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_ScheduleDetail", schedule),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load Schedule and Event from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareScheduleReportByTeam(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the Schedule Data from the Database"));

      try {
        var firstEvent = this.reportingDataService.GetSingleEvent(eventId);
        // The level is fixed to Qualification, because this report type has no level variants in
        // the callbacks.
        var schedule = this.reportingDataService.GetScheduleByTeam(eventId, TournamentLevel.Qualification);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_Schedule", schedule));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Schedule Data from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private string GetAnnounceReportFileName(TournamentLevel tourneyLevel) {
      // The alliance selection type is read from the active system service each time a definition
      // is chosen.
      var systemService = this.systemBaseDataService(fieldType, primaryFieldUri);
      var fourAllianceElim = systemService.CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam;
      var reportToLoad = "AnnouncerReport_FourTeam";
      // The four-team file is kept only for a Playoff level with FourTeam alliance selection. For
      // example, Qualification with FourTeam still gives "AnnouncerReport".
      if (tourneyLevel != TournamentLevel.Playoff || fourAllianceElim == false) reportToLoad = "AnnouncerReport";
      return reportToLoad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private string GetRankingPlayoffsReportFileName() {
      // The event is read again here, because OnInitReportOptions has no event id of its own.
      var eventId = this.systemBaseDataService(this.fieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
      var data = this.reportingDataService.GetSingleEventWithQualMatchProgress(eventId);
      // Single() throws unless the query returns exactly one row. A SixAlliance event gets
      // "RankingPlayoffsReportSixAlliance" and every other alliance count gets
      // "RankingPlayoffsReport".
      var reportToLoad = data.Single().AllianceCount == PlayoffSizeTypes.SixAlliance
                           ? "RankingPlayoffsReportSixAlliance"
                           : "RankingPlayoffsReport";
      return reportToLoad;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareAnnouncerReport(Guid eventId, TournamentLevel tourneyLevel, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the Schedule from the Database"));

      try {
        var systemService = this.systemBaseDataService(fieldType, primaryFieldUri);
        var fourAllianceElim = systemService.CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam;
        // The query sits in a lambda, so only the one selected by the level and alliance type
        // runs, and it runs when data() is invoked below.
        Func<List<AnnouncerScheduleViewModel>> data = () => this.reportingDataService.GetAnnouncerScheduleFourAllianceStyle(eventId);
        // The same condition as GetAnnounceReportFileName, so the four-alliance data goes only
        // with the four-team definition.
        if (tourneyLevel != TournamentLevel.Playoff || fourAllianceElim == false) {
          data = () => this.reportingDataService.GetAnnouncerSchedule(eventId, tourneyLevel);
        }
        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_Announcer", data()));
      }
      catch (Exception anyException) {
        throw new Exception("Unable to Load the Schedule from the Database", anyException);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareMatchResultsReport(Guid eventId, TournamentLevel tourneyLevel, ReportViewerOptions reportOption) {

      // The None level is rejected as well as an empty id, because both queries filter by level.
      if (eventId == Guid.Empty || tourneyLevel == TournamentLevel.None)
        throw (new Exception("Unable to Load the Schedule/Scores from the Database"));

      try {
        var firstEvent = this.reportingDataService.GetSingleEventWithBypassCount(eventId,  tourneyLevel);

        var schedule = this.reportingDataService.MatchResultsSchedule(eventId, tourneyLevel);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_Schedule", schedule),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Schedule/Scores from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareRankingReport(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the Team Rankings from the Database"));

      try {
        // Team rankings and the event row with qualification match progress come from two separate
        // queries with the same event id.
        var rankings = this.reportingDataService.GetEventQualRankings(eventId);
        var firstEvent = this.reportingDataService.GetSingleEventWithQualMatchProgress(eventId);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource{Name = "RALVIDOR_Contract_ViewModels_Reports_TeamRanking", Value = rankings},
          new ReportDataSource{Name = "RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", Value = firstEvent});
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Team Rankings from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareRankingPlayoffsReport(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the Alliance Rankings from the Database"));

      try {
        var firstEvent = this.reportingDataService.GetSingleEventWithQualMatchProgress(eventId);
        // The event row is the same qualification-progress variant the ranking report uses, paired
        // here with alliance rankings.
        var rankings = this.reportingDataService.GetAllianceRankings(eventId);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_AllianceRank", rankings));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Alliance Rankings from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareTeamListWpaReport(Guid eventId, bool hideKeys, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the WPA Data from the Database"));

      try {
        var firstEvent = this.reportingDataService.GetSingleEvent(eventId);
        // hideKeys is forwarded to the query, which shapes the WPA rows the report receives.
        var wpas = this.reportingDataService.GetWPAsAndStatus(eventId, hideKeys);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_TeamWPA", wpas),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the WPA Data from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareBracketReport(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load Bracket and Event from the Database"));

      try {
        // The event row is always read with the Playoff level, because the bracket covers only
        // playoffs.
        var firstEvent = this.reportingDataService.GetSingleEventWithScheduleInfo(eventId, TournamentLevel.Playoff);
        var bracket = this.reportingDataService.GetPlayoffBracket(eventId);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_Bracket", bracket),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load Bracket and Event from the Database", ex));
      }
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareHeadRefTrackingReport(Guid eventId, ReportViewerOptions reportOption) {

      // Unlike most Prepare methods, there is no Guid.Empty check here, so an empty id reaches the
      // queries.
      try {
        var firstEvent = this.reportingDataService.GetSingleEvent(eventId);

        // The event's teams are sorted by team number before binding. The data source name is the
        // same one the team list report uses.
        var teamData = 
          this.reportingDataService.GetAllEventTeams(eventId).OrderBy(x => x.TeamNumber).ToList();
          
        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Infrastructure_Models_FilteredTeams", teamData),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Teams from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareCardsReport(Guid eventId, TournamentLevel tourneyLevel, ReportViewerOptions reportOption) {

      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load Cards and Event from the Database"));

      try {
        // The event row and the card schedule are both filtered by the caller's level, Playoff or
        // Qualification.
        var firstEvent = this.reportingDataService.GetSingleEventWithScheduleInfo(eventId, tourneyLevel);

        var cards = this.reportingDataService.GetCardsSchedule(eventId, tourneyLevel);
        
        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_Cards", cards),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load Cards and Event from the Database", ex));
      }
    }
   
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareBackupRobotsReport(Guid eventId, ReportViewerOptions reportOption) {
      // There is no Guid.Empty check here either. Any failure, including the SingleOrDefault calls
      // below finding duplicates, is wrapped with the backup teams message.
      try {
        var firstEvent = this.reportingDataService.GetSingleEvent(eventId);
        var rankings = this.reportingDataService.GetEventQualRankings(eventId);
        var participants = this.reportingDataService.GetAllianceParticipants(eventId);
        var allTeams = this.reportingDataService.GetAllEventTeams(eventId);
        var ranks = new List<TeamRankingViewModel>();
        // Keeps only teams that are not alliance participants. A kept team uses its qualification
        // ranking row when one exists, or a placeholder with Rank 99. For example, team 100 on an
        // alliance is dropped, team 200 at rank 5 is kept as is, and team 300 with no ranking is
        // added at rank 99.
        foreach (var team in allTeams) {
          // SingleOrDefault throws if a team appears more than once among the participants or the
          // rankings. Teams are matched by id to participants but by team number to rankings.
          var onAlliance = participants.Where(par => par.RALVIDORTeamId == team.RALVIDORTeamId).SingleOrDefault();
          var rank = rankings.Where(qr => qr.TeamNumber == team.TeamNumber).SingleOrDefault();

          if (onAlliance == null) {
            if (rank != null) {
              ranks.Add(rank);
            }
            else {
              ranks.Add(new TeamRankingViewModel { Rank = 99, TeamNumber = team.TeamNumber });
            }
          }
        }

        // Sorting by rank and then by team number puts the placeholder rows after all teams ranked
        // below 99, with ties ordered by number.
        var backupRobots = ranks.OrderBy(x => x.Rank).ThenBy(x => x.TeamNumber).ToList();

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_TeamRanking", backupRobots),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw new Exception("Unable to Load the Backup Teams from the Database", ex);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareConnectionTestSignsReport(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the WPA Statuses from the Database"));

      try {
        // The signs need three inputs: the WPA key statuses (with keys hidden), the team
        // registrations for pit addresses and the event header.
        var firstEvent = this.reportingDataService.GetSingleEvent(eventId);
        var systemService = this.systemBaseDataService(this.fieldType, this.primaryFieldUri);
        var wpaStatuses = this.reportingDataService.GetWPAsAndStatus(eventId, true);
        var allTeamRegistrations = systemService.GetRegRecordsForEvent(eventId);
        var tests = new List<ConnectionTestSignViewModel>();

        foreach (var team in wpaStatuses) {
          // A sign is produced only for teams whose key status is NotTested.
          if (team.WPAStatus == WPAKeyStatusType.NotTested.ToString()) {
            var pitAddress = string.Empty;
            // A team with no registration record, or with an empty pit address, gets an empty
            // PitLocation. Two registrations for the same team make SingleOrDefault throw.
            var reg = allTeamRegistrations.SingleOrDefault(x => x.RALVIDORTeamId == team.RALVIDORTeamId);
            tests.Add(new ConnectionTestSignViewModel {
                                                        TeamNumber = team.TeamNumber,
                                                        PitLocation =
                                                            reg != null && string.IsNullOrEmpty(reg.PitAddress) == false
                                                                ? reg.PitAddress
                                                                : string.Empty
                                                      });
          }
        }

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_ConnectionTestSign", tests),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the WPA Statuses from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareCouponReport(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the Coupons from the Database"));

      try {
        var firstEvent = this.reportingDataService.GetSingleEvent(eventId);
        var coupons = this.reportingDataService.GetAllianceCoupons(eventId);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_Coupon", coupons),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Coupons from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareTeamListReport(Guid eventId, bool activeEventOnly, ReportViewerOptions reportOption) {

      // There is no Guid.Empty check here. For the season-wide list the id is not used at all.
      try {
        List<TeamViewModel> teams;
        List<FIRSTEventViewModel> firstEvent;
        var filterAllianceParticipant = false;

        // The active-event list uses the event's teams and its real event row. The season list
        // uses every season team and a made-up event row.
        if (activeEventOnly) {
          teams = this.reportingDataService.GetAllEventTeams(eventId);
          firstEvent = this.reportingDataService.GetSingleEvent(eventId);
          filterAllianceParticipant = true;
        }
        else {
          teams = this.reportingDataService.GetAllSeasonTeams();
          // The made-up row gives the report header exactly one FIRSTEvent row, whose name
          // describes the season list.
          firstEvent = new List<FIRSTEventViewModel> { new FIRSTEventViewModel { EventName = "All Registered Teams In Season" } };
          filterAllianceParticipant = false;
        }

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Infrastructure_Models_FilteredTeams", teams),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Teams from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareDistrictRankingEventReport(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the District Rankings from the Database"));

      try {
        // The event row comes from the qualification-progress variant, the same one the ranking
        // reports use.
        var firstEvent = this.reportingDataService.GetSingleEventWithQualMatchProgress(eventId);
        var ranks = this.reportingDataService.GetDistrictRankingsForEvent(eventId);

        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_DistrictRankingEvent", ranks),
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the District Rankings from the Database", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareEventListReport(ReportViewerOptions reportOption) {
      try {
        // All season events are listed, so this report needs no active event.
        var firstEvent = this.reportingDataService.GetAllSeasonEvents();
        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Infrastructure_Models_FirstEvents", firstEvent));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Get Event List", ex));
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void PrepareLineupCardsReport(Guid eventId, ReportViewerOptions reportOption) {
      if (eventId == Guid.Empty)
        throw (new Exception("Unable to Load the Cards from the Database"));

      try {
        // Single() throws unless exactly one event row comes back. That row is then put in the
        // list three times, so the report receives three identical FIRSTEvent rows.
        var firstEvent = this.reportingDataService.GetSingleEvent(eventId).Single();
        var firstEventList = new List<FIRSTEventViewModel> {firstEvent, firstEvent, firstEvent};
        this.AddReportDataSourcesTo(
          reportOption,
          new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_FIRSTEvent", firstEventList));
      }
      catch (Exception ex) {
        throw (new Exception("Unable to Load the Cards from the Database", ex));
      }
    }

    // HELPERS

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void AddReportDataSourcesTo(ReportViewerOptions reportOption, params ReportDataSource[] dataSources) {
      // Appends to the report model's existing DataSources in argument order. Each Prepare method
      // calls this once with all of its sources.
      reportOption.ReportModel.DataSources.AddRange(dataSources);
    }
  }
}
