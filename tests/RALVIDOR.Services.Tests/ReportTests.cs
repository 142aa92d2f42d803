using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.FieldServer.Web.Controllers;
using RALVIDOR.Reporting;
using Syncfusion.Reporting.Web;
using Syncfusion.Reporting.Web.ReportViewer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace RALVIDOR.Services.Tests
{
    /// <summary>
    /// An event with WPA keys, a played qualification, rankings, alliances, a played semifinal
    /// and an award, for the reports.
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
            Env.Play(quals[0], 50, 20);
            data.UpdateQualificationRankings(quals[0]);
            wizard.GetAllAlliances();
            for (int i = 0; i < 12; i++)
            {
                wizard.UpdateAllianceAssignment(Env.Teams[t[i]], i / 3 + 1, (AllianceParticipantType)(i % 3 + 1));
            }
            int[] A(int a) => new[] { t[3 * a - 2], t[3 * a - 3], t[3 * a - 1] };
            Guid[] playoffs = Env.Schedule(TournamentLevel.Playoff, A(1).Concat(A(4)).ToArray(), A(2).Concat(A(3)).ToArray(), new int[6]);
            Env.Play(playoffs[0], 60, 40);
            data.UpdatePlayoffRankings(PlayoffSublevel.SemiFinal, playoffs[0]);

            // An award of the season's list, as installed, assigned to a team.
            var award = new Award { RALVIDORAwardId = Guid.NewGuid(), RALVIDORSeasonId = Env.SeasonId, AwardId = 1, TournamentType = TournamentType.Regional, AwardName = "Award " + Env.Code, DefaultQuantity = 1, Day = AwardDayType.Two, CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow };
            using (var system = Env.System())
            {
                system.Awards.Add(award);
                system.SaveChanges();
            }
            wizard.RestoreDefaultAwards(TournamentType.Regional);
            wizard.UpdateInsertAwardAssignment(Env.EventId, award.RALVIDORAwardId, 1, Env.Teams[t[0]], null, null, "Script", false);
        }

        public void Dispose() => Env.Dispose();
    }

    /// <summary>
    /// Each report definition (029) filled with its data sets and rendered as the web's report
    /// pages do: 008's ReportsController through the Syncfusion.Reporting.Web stand-in.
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
        [InlineData("ScheduleReportQualification", "ScheduleDetail", 2)]
        [InlineData("ScheduleReportPlayoff", "ScheduleDetail", 3)]
        [InlineData("ScheduleReportPractice", "ScheduleDetail", 0)]
        [InlineData("ScheduleReportByTeam", "Schedule", 12)]
        [InlineData("RankingReport", "TeamRanking", 14)]
        [InlineData("RankingPlayoffsReport", "AllianceRank", 4)]
        [InlineData("CycleTimeReportQualification", "Cycle", 1)]
        [InlineData("BypassReportQualification", "Bypass", 0)]
        [InlineData("AnnouncerReportQualification", "Announcer", 2)]
        [InlineData("AnnouncerReportPlayoff", "Announcer", 3)]
        [InlineData("MatchResultsReportQualification", "Schedule", 1)]
        [InlineData("MatchResultsReportPlayoff", "Schedule", 1)]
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

        /// <summary>The report module's (030, WPF) own data sets, by the names it gives them.</summary>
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
            Dictionary<string, int> Report(string definition, params ReportDataSource[] sources)
                => Render(new ModuleReport { Definition = definition, Sources = sources.Concat(new[] { Source("FIRSTEvent", evt) }).ToArray() }, c => ReportHelper.ProcessReport(null, c, null));

            Assert.Equal(1, Report("AwardListReport", Source("Awards", reports.GetAwardAssignments(env.EventId, null)))["RALVIDOR_Contract_ViewModels_Reports_Awards"]);
            Assert.Equal(1, Report("AwardCeremonyScriptReport", Source("AwardAssignments", reports.GetAwardAssignments(env.EventId, AwardDayType.Two)))["RALVIDOR_Contract_ViewModels_Reports_AwardAssignments"]);
            Assert.Equal(0, Report("AwardCeremonyScriptReport", Source("AwardAssignments", reports.GetAwardAssignments(env.EventId, AwardDayType.One)))["RALVIDOR_Contract_ViewModels_Reports_AwardAssignments"]);
            Assert.Equal(14, Report("AwardEligibilityReport", Source("AwardEligibility", reports.GetAwardEligibilityReportFormat(env.EventId)))["RALVIDOR_Contract_ViewModels_Reports_AwardEligibility"]);
            Assert.Equal(0, Report("WildcardsReport", Source("AllWildcards", wizard.ViewWildcardAssignments()), Source("Script", new List<string>()))["RALVIDOR_Contract_ViewModels_Reports_AllWildcards"]);
        }
    }
}
