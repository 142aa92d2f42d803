using Microsoft.AspNetCore.Mvc;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.FieldServer.Web.Controllers;
using RALVIDOR.Reporting;
using Syncfusion.Reporting;
using Syncfusion.Reporting.Models;
using Syncfusion.Reporting.Web;
using Syncfusion.Reporting.Web.ReportViewer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using Viewer = Syncfusion.Reporting.Models.ReportViewer;

namespace RALVIDOR.Services.Tests
{
    /// <summary>
    /// An event with WPA keys, played qualification matches, rankings, alliances, a played
    /// semifinal and an assigned award, for the reports.
    /// </summary>
    public sealed class ReportEvent : IDisposable
    {
        public readonly Env Env = new Env("RPT1");

        public ReportEvent()
        {
            int[] t = Enumerable.Range(1401, 14).ToArray();
            Env.Event(PlayoffSizeTypes.FourAlliance, TournamentType.Regional, t);
            var wizard = Env.Get<IEventWizardDataService>();
            wizard.GenerateMissingWPAKeys();
            var data = Env.Get<MatchGameSpecificLocalDataService>();
            Guid[] quals = Env.Schedule(TournamentLevel.Qualification, t.Take(6).ToArray(), t.Skip(6).Take(6).ToArray());
            foreach (Guid match in quals)
            {
                Env.Play(match, 50, 20);
                data.UpdateQualificationRankings(match);
            }
            Guid[] playoffs = Env.Playoffs(t);
            Env.Play(playoffs[0], 60, 40);
            data.UpdatePlayoffRankings(PlayoffSublevel.SemiFinal, playoffs[0]);

            // The season's award list, as installed: a judged award, the winners and the wild card.
            var awards = new[] { "Award", "Winner", "Wildcard" }.Select((name, i) => new Award { RALVIDORAwardId = Guid.NewGuid(), RALVIDORSeasonId = Env.SeasonId, AwardId = i + 1, TournamentType = TournamentType.Regional, AwardType = i == 0 ? AwardType.ForTeam_Judged_AllTeams : AwardType.ForTeam_NotJudged, AwardName = name + " " + Env.Code, DefaultQuantity = i == 1 ? 3 : 1, Day = AwardDayType.Two, CMPQualifying = true, CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow }).ToList();
            using (var system = Env.System())
            {
                system.Awards.AddRange(awards);
                system.SaveChanges();
            }
            wizard.RestoreDefaultAwards(TournamentType.Regional);
            wizard.UpdateInsertAwardAssignment(Env.EventId, awards[0].RALVIDORAwardId, 1, Env.Teams[t[0]], null, null, "Script", false);
        }

        public void Dispose() => Env.Dispose();
    }

    /// <summary>
    /// Each report definition (RALVIDOR.Reporting) filled with its data sets and rendered as the
    /// web's report pages do: the Field Server Web's ReportsController through the
    /// Syncfusion.Reporting.Web stand-in.
    /// </summary>
    public class ReportTests : IClassFixture<ReportEvent>
    {
        private readonly Env env;

        public ReportTests(ReportEvent fixture)
        {
            env = fixture.Env;
        }

        /// <summary>
        /// Renders the report and checks that each table of the definition shows one row per row
        /// of the data set of that name; returns the row count of each data set.
        /// </summary>
        private static Dictionary<string, int> Render(IReportController controller, Func<IReportController, object> post)
        {
            var result = Assert.IsType<ContentResult>(post(controller));
            var options = new ReportViewerOptions();
            controller.OnInitReportOptions(options);
            controller.OnReportLoaded(options);
            List<string> dataSets = XDocument.Load(options.ReportModel.Stream).Descendants().Where(e => e.Name.LocalName == "Tablix")
                .Select(e => (string)e.Elements().Single(x => x.Name.LocalName == "DataSetName")).ToList();
            Dictionary<string, int> rows = options.ReportModel.DataSources.ToDictionary(d => d.Name, d => d.Value is IEnumerable list ? list.Cast<object>().Count() : 1);

            Assert.Equal(dataSets.OrderBy(x => x), rows.Keys.OrderBy(x => x));
            var tables = XDocument.Parse(result.Content).Descendants("table").ToList();
            Assert.Equal(dataSets, tables.Select(x => (string)x.Attribute("data-dataset")));
            Assert.All(tables, x => Assert.Equal(rows[(string)x.Attribute("data-dataset")], x.Element("tbody").Elements("tr").Count()));
            return rows;
        }

        [Theory]
        [InlineData("ScheduleReportPlayoff", "ScheduleDetail", 9)]
        [InlineData("ScheduleReportByTeam", "Schedule", 12)]
        [InlineData("RankingReport", "TeamRanking", 12)]
        [InlineData("RankingPlayoffsReport", "AllianceRank", 4)]
        [InlineData("CycleTimeReportPractice", "Cycle", 0)]
        [InlineData("CycleTimeReportQualification", "Cycle", 2)]
        [InlineData("CycleTimeReportPlayoff", "Cycle", 1)]
        [InlineData("BypassReportQualification", "Bypass", 2)]
        [InlineData("AnnouncerReportQualification", "Announcer", 2)]
        [InlineData("AnnouncerReportPlayoff", "Announcer", 6)]
        [InlineData("MatchResultsReportPlayoff", "Schedule", 9)]
        [InlineData("BracketReport", "Bracket", 1)]
        [InlineData("TeamListWPAReportNoKeys", "TeamWPA", 14)]
        [InlineData("ConnectionTestSignsReport", "ConnectionTestSign", 14)]
        [InlineData("HeadRefTrackingReport", "FilteredTeams", 14)]
        [InlineData("CardsReportQualification", "Cards", 2)]
        [InlineData("BackupRobotsReport", "TeamRanking", 2)]
        [InlineData("CouponReport", "Coupon", 4)]
        [InlineData("TeamListActiveEvent", "FilteredTeams", 14)]
        [InlineData("DistrictRankingEventReport", "DistrictRankingEvent", 0)]
        [InlineData("LineupCardsReport", "FIRSTEvent", 3)]
        [InlineData("EventListReport", "FirstEvents", -1)]
        [InlineData("TeamListReport", "FilteredTeams", -1)]
        public void WebReportIsFilledAndRenderedFromItsDefinition(string reportType, string dataSet, int expectedRows)
        {
            var controller = env.Get<ReportsController>();
            Dictionary<string, int> rows = Render(controller, c => ((ReportsController)c).PostReportAction(new Dictionary<string, object> { ["CustomData"] = "[{\"reportType\":\"" + reportType + "\"}]" }));

            int count = rows.Single(r => r.Key.EndsWith("_" + dataSet)).Value;
            // Season-wide lists also hold the other tests' events and teams.
            if (expectedRows < 0) Assert.True(count > 0); else Assert.Equal(expectedRows, count);
        }

        /// <summary>The report module's (RALVIDOR.Reports.Module, WPF) own data sets, by the names it gives them.</summary>
        private class ModuleReport : IReportController
        {
            public string Definition;
            public ReportDataSource[] Sources;
            public void OnInitReportOptions(ReportViewerOptions options) => options.ReportModel.Stream = RALVIDORReporting.GetReportEmbeddedResource(Definition);
            public void OnReportLoaded(ReportViewerOptions options) => options.ReportModel.DataSources.AddRange(Sources);
        }

        [Fact]
        public void ReportModuleOnlyReportsAreFilledAndRenderedFromTheirDefinitions()
        {
            var reports = env.Get<IReportsDataService>();
            var wizard = env.Get<IEventWizardDataService>();
            var evt = reports.GetSingleEvent(env.EventId);
            ReportDataSource Source(string name, object rows) => new ReportDataSource("RALVIDOR_Contract_ViewModels_Reports_" + name, rows);
            int Report(string definition, string name, object rows, params ReportDataSource[] more)
                => Render(new ModuleReport { Definition = definition, Sources = more.Concat(new[] { Source(name, rows), Source("FIRSTEvent", evt) }).ToArray() }, c => ReportHelper.ProcessReport(null, c, null))[Source(name, null).Name];

            // Five award places (one judged, three winners, one wild card), all given on day two.
            Assert.Equal(5, Report("AwardListReport", "Awards", reports.GetAwardAssignments(env.EventId, null)));
            Assert.Equal(5, Report("AwardCeremonyScriptReport", "AwardAssignments", reports.GetAwardAssignments(env.EventId, AwardDayType.Two)));
            Assert.Equal(0, Report("AwardCeremonyScriptReport", "AwardAssignments", reports.GetAwardAssignments(env.EventId, AwardDayType.One)));
            Assert.Equal(14, Report("AwardEligibilityReport", "AwardEligibility", reports.GetAwardEligibilityReportFormat(env.EventId)));
            Assert.Equal(0, Report("WildcardsReport", "AllWildcards", wizard.ViewWildcardAssignments(), Source("Script", new List<string>())));
        }
    }

    /// <summary>The report viewer's builders, as a page configures the viewer with them.</summary>
    public class ReportViewerBuilderTests
    {
        [Fact]
        public void BuildersAddToTheViewerModel()
        {
            var viewer = new Syncfusion.Reporting.ReportViewer("viewer") { ReportViewerModel = new ReportViewerProperties() };
            var sources = new ReportDataSourceBuilder(new Viewer.ReportDataSource(), viewer);
            sources.Name("Teams").Value(new[] { 1401, 1402 }).Add();
            sources.Name("Event").Value("RPT1").Add();
            new ReportParameterBuilder(new Viewer.ReportParameter(), viewer).Name("Level").Values(new List<string> { "Qualification" }).Add();

            Assert.Equal(new[] { "Teams", "Event" }, viewer.ReportViewerModel.DataSources.Select(d => d.Name));
            Assert.Equal("Level", Assert.Single(viewer.ReportViewerModel.Parameters).Name);
        }
    }
}
