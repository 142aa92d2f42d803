using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository.ViewItems;
using RALVIDOR.GameSpecific.S2022;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;
using RALVIDORLog = RALVIDOR.Common.Contract.RALVIDORLog;

namespace RALVIDOR.Web.Tests
{
    /// <summary>Each REST API family and page family of the Field Server Web, as its clients call them.</summary>
    [Collection("site")]
    public class WebTests
    {
        private readonly Site site;

        public WebTests(Site siteParam) { site = siteParam; }

        [Fact]
        public void SystemBaseAndSettingsAnswerForTheActiveEvent()
        {
            const string sb = "api/v1.0/systembase/get/";
            Assert.Equal(site.EventId, site.Get<Guid?>(sb + "get_CurrentlyActiveRALVIDOREventId"));
            Assert.Equal(Site.Code, site.Get<string>(sb + "get_CurrentlyActiveEventCode"));
            Assert.Equal(TournamentLevel.Qualification, site.Get<TournamentLevel>(sb + "get_CurrentlyActiveTournamentLevel"));
            Assert.Equal("Event " + Site.Code, site.Get<string>(sb + "get_CurrentlyActiveEventName"));
            Assert.Equal(TournamentType.Regional, site.Get<TournamentType>(sb + "get_CurrentlyActiveTournamentType"));
            Assert.Equal(PlayoffSizeTypes.EightAlliance, site.Get<PlayoffSizeTypes>(sb + "get_CurrentlyActiveNumberOfAlliances"));
            Assert.Equal(site.Teams[1004], site.Get<Guid>(sb + "GetRALVIDORTeamId/1004"));
            Assert.Equal(1004, site.Get<int?>(sb + "GetTeamNumber/" + site.Teams[1004]));

            Assert.Equal(FieldTypes.Primary, site.Get<FieldTypes>("api/v1.0/settings/get/get_FieldType"));
            Assert.Equal((ushort)15, site.Get<ushort>("api/v1.0/settings/get/get_AutoTime"));
            Assert.Equal((ushort)135, site.Get<ushort>("api/v1.0/settings/get/get_TeleopTime"));
            // An audience display's settings before any was saved: its first screen, animations that play.
            Assert.Equal(1, site.Get<AudienceWindowCoords>("api/v1.0/settings/get/GetAudienceWindowCoords/AUD-1").Screen);
            Assert.Equal(AnimationRenderingType.MinimizeCPUUsage, site.Get<AnimationRenderingType>("api/v1.0/settings/get/GetAnimationRenderingType/AUD-1"));
        }

        [Fact]
        public void MatchIsInsertedAndUpdatedThroughTheMatchApi()
        {
            Guid matchId = site.Match1;

            MatchModuleMatchViewItem result = site.Get<MatchModuleMatchViewItem[]>("api/v1.0/match/get/GetCurrentResults").Single(m => m.MatchId == matchId);
            Assert.Equal(new[] { 60, 40 }, new[] { result.RedScore, result.BlueScore });
            Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005, 1006 }, new[] { result.TeamNumberRed1, result.TeamNumberRed2, result.TeamNumberRed3, result.TeamNumberBlue1, result.TeamNumberBlue2, result.TeamNumberBlue3 });
            Assert.NotNull(result.ScoreDetails);
            MatchModuleScheduleViewItem[] schedule = site.Get<MatchModuleScheduleViewItem[]>("api/v1.0/match/get/GetCurrentSchedule");
            Assert.Equal(new int?[] { 60, 40 }, schedule.Where(s => s.ScheduleDetailId == site.Schedule[0]).Select(s => new[] { s.FinalScoreRed, s.FinalScoreBlue }).Single());
            Assert.Equal(1, site.Get<int>("api/v1.0/match/get/CountOfMatchesPlayed/Qualification"));
        }

        [Fact]
        public void RankingsAreRecalculatedThroughTheRankingsApi()
        {
            Guid unused = site.Match1;
            site.Send<object>(HttpMethod.Put, "api/v1.0/rankings/put/UpdateQualificationRanks");

            List<TeamRanking> ranks = site.Get<List<TeamRanking>>("api/v1.0/rankings/get/GetTeamRankings").OrderBy(r => r.Ranking).ToList();
            Assert.Equal(Enumerable.Range(1, 6), ranks.Select(r => r.Ranking));
            int Number(TeamRanking r) => site.Teams.Single(t => t.Value == r.RALVIDORTeamId).Key;
            Assert.Equal(new[] { 1001, 1002, 1003 }, ranks.Take(3).Select(Number).OrderBy(n => n));
            Assert.All(ranks.Take(3), r => Assert.Equal(new[] { 1, 0, 1 }, new[] { r.Wins, r.Losses, r.MatchesPlayed }));
            Assert.All(ranks.Skip(3), r => Assert.Equal(new[] { 0, 1 }, new[] { r.Wins, r.Losses }));
            Assert.Equal(6, site.Get<Guid[]>("api/v1.0/rankings/get/GetRALVIDORTeamIdsWithRankingRecord").Length);
            var first = site.Get<Tuple<EventParticipant, TeamRanking>>("api/v1.0/rankings/get/GetEventParticipantAndTeamRanking/" + ranks[0].RALVIDORTeamId);
            Assert.Equal(new[] { ranks[0].RALVIDORTeamId, ranks[0].RALVIDORTeamId }, new[] { first.Item1.RALVIDORTeamId, first.Item2.RALVIDORTeamId });
            Assert.Equal(1, first.Item2.Ranking);
        }

        [Fact]
        public void AudienceDataNamesTheTeamsOfAScheduledMatch()
        {
            AudienceBaseData data = site.Get<AudienceBaseData>("api/v1.0/audience/get/GetBase/Primary/Qualification/2");
            Assert.True(data.WinsLossesAreRelevant);
            Assert.Equal(new[] { 1001, 1004, 1005 }, data.RegularTeams.Where(t => t.Alliance == AllianceType.Red).OrderBy(t => t.Station).Select(t => t.TeamNumber));
            Assert.Equal(new[] { 1002, 1003, 1006 }, data.RegularTeams.Where(t => t.Alliance == AllianceType.Blue).OrderBy(t => t.Station).Select(t => t.TeamNumber));
            Assert.Equal(FileVersionInfo.GetVersionInfo(typeof(RALVIDOR.DataService.AudienceLocalDataService).Assembly.Location).FileVersion, site.Get<string>("api/v1.0/audience/get/GetRALVIDORVersion"));
            Guid unused = site.Match1;
            JObject status = site.Get<JObject>("api/v1.0/audience/get/GetMatchStatusInfo");
            Assert.Equal(new[] { "Qualification", "1", "1" }, new[] { (string)status["P4"], (string)status["P2"], (string)status["P3"] });
        }

        [Fact]
        public void FieldMonitorGivesTheResultsAndTheLogsTheDriverStationServiceWrote()
        {
            // After the match the driver station service writes each station's logs (as a secondary field's does through this API).
            Guid matchId = site.Match1;
            var logs = new[] { new RALVIDORLog { TimeStamp = DateTime.UtcNow, MatchTime = 12, IsEnabled = true, IsAuto = true, Battery = 12.5m, LostPackets = 3 }, new RALVIDORLog { TimeStamp = DateTime.UtcNow.AddSeconds(1), MatchTime = 11, IsEnabled = true, Battery = 12.25m } };
            var stations = new[] { AllianceType.Red, AllianceType.Blue }.SelectMany(a => new[] { StationType.Station1, StationType.Station2, StationType.Station3 }.Select(s => new MatchStationLogData { Alliance = a, Station = s, RALVIDORLogData = a == AllianceType.Blue && s == StationType.Station2 ? logs : new RALVIDORLog[0] }));
            site.Send<object>(HttpMethod.Put, $"api/v1.0/driverstationservice/put/UpdateMatchStationLogs/{matchId}", stations.ToArray());

            FieldServerWebMatchViewItem result = site.Get<FieldServerWebMatchViewItem[]>("api/v1.0/fieldmonitor/get/GetResults/Qualification").Single(m => m.RALVIDORMatchId == matchId);
            Assert.Equal(new int?[] { 1, 1001, 1005, 1006 }, new int?[] { result.MatchNumber, result.TeamNumberRed1, result.TeamNumberBlue2, result.TeamNumberBlue3 });
            Assert.Contains(site.Get<FieldServerWebMatchViewItem[]>("api/v1.0/fieldmonitor/get/GetResultsByTeamNumber/1005"), m => m.RALVIDORMatchId == matchId);
            // The match's times read the same through each lookup, as JSON text: a local time carries its offset, a browser reads one without as its own local time.
            JToken Read(string url) => JsonConvert.DeserializeObject<JToken>(site.Get<string>(url), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            string[] Times(JToken m) => new[] { (string)m["startTime"], (string)m["actualStartTime"] };
            string[] listed = Times(Read("api/v1.0/fieldmonitor/get/GetResults/Qualification").Single(m => (Guid)m["ralvidorMatchId"] == matchId));
            Assert.Equal(listed, Times(Read("api/v1.0/fieldmonitor/get/GetResultsByTeamNumber/1005").Single(m => (Guid)m["ralvidorMatchId"] == matchId)));
            Assert.Equal(listed, Times(Read($"api/v1.0/fieldmonitor/get/GetResultsByRALVIDORMatchId/{matchId}")));
            // Team 1005's next match prestarted (on the secondary field) but not yet started: the played match is still listed.
            site.Send<object>(HttpMethod.Put, $"api/v1.0/match/put/InsertOrUpdateMatch/{site.Schedule[1]}/Secondary/True", new InsertOrUpdateMatchWebAPIData { DSConfig = new[] { new DriverStationConfig { Alliance = AllianceType.Red, Station = StationType.Station3, TeamNumber = 1005 } } });
            Assert.Contains(site.Get<FieldServerWebMatchViewItem[]>("api/v1.0/fieldmonitor/get/GetResultsByTeamNumber/1005"), m => m.RALVIDORMatchId == matchId);

            var shown = site.Get<FieldServerWebMatchShowLogViewItem[]>($"api/v1.0/fieldmonitor/get/GetLog/{matchId}/Blue/Station2");
            Assert.Equal(new[] { 12, 11 }, shown.Select(l => l.MatchTime));
            Assert.Equal(new[] { 12.5m, 12.25m }, shown.Select(l => l.Battery));
            Assert.True(shown[0].Auto && shown[0].Enabled && !shown[1].Auto);
            Assert.Empty(site.Get<FieldServerWebMatchShowLogViewItem[]>($"api/v1.0/fieldmonitor/get/GetLog/{matchId}/Red/Station2"));
        }

        [Fact]
        public void WpaKioskDownloadsTheKeysOnlyWithTheEventPin()
        {
            WPAKioskResult result = site.Get<WPAKioskResult>("api/v1.0/WPAKiosk/download/" + Site.Pin.ToLower());
            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal("Event " + Site.Code, result.EventName);
            Assert.Equal(site.Teams.Keys.OrderBy(n => n), result.TeamKeys.Select(k => k.TeamNumber).OrderBy(n => n));
            Assert.All(result.TeamKeys, k => Assert.False(string.IsNullOrEmpty(k.WPAKey)));

            WPAKioskResult refused = site.Get<WPAKioskResult>("api/v1.0/WPAKiosk/download/0000");
            Assert.False(refused.Success);
            Assert.Null(refused.TeamKeys);
            Assert.StartsWith("Incorrect Event PIN", refused.ErrorMessage);
        }

        [Fact]
        public void FtaAppNotesNeedTheApisBasicAuthentication()
        {
            string notes = $"api/v1.0/FTA/{Site.Year}/{Site.Code}/eventNotes";
            HttpResponseMessage refused = site.Request(HttpMethod.Post, notes, "{\"noteText\":\"no auth\"}");
            Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
            Assert.Contains("Basic", refused.Headers.WwwAuthenticate.ToString());

            HttpResponseMessage created = site.Request(HttpMethod.Post, notes, "{\"noteText\":\"Field 1 radio swapped\"}", true, new KeyValuePair<string, string>("RALVIDOR-UsersRealName", "Pat FTA"), new KeyValuePair<string, string>("RALVIDOR-DeviceIdentification", "tablet-1"));
            Assert.True(created.StatusCode == HttpStatusCode.OK, created.Content.ReadAsStringAsync().Result);
            Guid noteId = (Guid)JObject.Parse(created.Content.ReadAsStringAsync().Result)["noteId"];

            HttpResponseMessage read = site.Request(HttpMethod.Get, notes, null, true);
            Assert.Equal(HttpStatusCode.OK, read.StatusCode);
            JToken note = JObject.Parse(read.Content.ReadAsStringAsync().Result)["eventNotes"].Single(n => (Guid)n["noteId"] == noteId);
            Assert.Equal("Field 1 radio swapped", (string)note["note"]);
        }

        [Fact]
        public void ApisAnswerErrorStatusesForAnUnknownEventOrApiVersion()
        {
            HttpResponseMessage response = site.Request(HttpMethod.Get, $"api/v1.0/FTA/{Site.Year}/NOPE/eventNotes", null, true);
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("Invalid Event Requested", response.Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.NotImplemented, site.Request(HttpMethod.Get, "api/v2.0/systembase/get/get_CurrentlyActiveEventCode").StatusCode);
        }

        [Fact]
        public void ARequestWhoseActionFailsAnswersAnErrorStatus()
        {
            // The cycle time of a match that is not in the event: the match repository finds no such match.
            HttpResponseMessage response = site.Request(HttpMethod.Put, "api/v1.0/match/put/UpdateMatchCycleTime/" + Guid.NewGuid(), TournamentLevel.Qualification);
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        }

        [Fact]
        public void GameSpecificRoutesGiveThe2022ScoresOfAPlayedMatch()
        {
            Guid unused = site.Match1;
            site.Send<object>(HttpMethod.Put, "gamespecific/api/v1.0/match_gs/put/RecalcAllQualificationRankings");
            List<AudienceGameSpecific> scores = site.Get<List<AudienceGameSpecific>>("gamespecific/api/v1.0/audience_gs/get/GetGameSpecific/Primary/Qualification/1");
            Assert.Equal(AllianceType.Red, scores[0].Alliance);
            Assert.Equal(AllianceType.Blue, scores[1].Alliance);
            Assert.Equal(new int?[] { 60, 40 }, scores.Select(s => s.TotalPoints));
            Assert.Equal(new[] { true, false }, scores.Select(s => s.Won));
            List<AudienceTeamAvatars> avatars = site.Get<List<AudienceTeamAvatars>>("gamespecific/api/v1.0/audience_gs/get/GetAvatars/Primary/Qualification/1");
            Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005, 1006 }, avatars.OrderBy(a => a.Alliance).ThenBy(a => a.Station).Select(a => a.TeamNumber));
        }

        [Fact]
        public void HomeFieldMonitorPitAndReportsPagesRender()
        {
            Assert.Contains("Field Server", site.Page("/"));
            Guid matchId = site.Match1;
            string matches = site.Page("FieldMonitor/MatchesByLevel?levelParam=Qualification");
            Assert.Contains("Qualification 1", matches);
            Assert.Contains("matchId=" + matchId, matches);
            site.Page("FieldMonitor");
            string score = site.Page("FieldMonitor/Matches/Score?matchId=" + matchId);
            Assert.Matches(@"Final Score</td>\s*<td>40</td>\s*<td>60</td>", score);
            Assert.Contains("<title>Qualification 1 - Field Server</title>", score);

            HttpResponseMessage pit = site.Request(HttpMethod.Get, "Pit");
            Assert.Equal(HttpStatusCode.Redirect, pit.StatusCode);
            Assert.Equal("/Pit/Qual", pit.Headers.Location.OriginalString);
            Assert.Contains("Pit Display", site.Page("Pit/Qual"));

            string reports = site.Page("Reports");
            Assert.Contains("/Reports/ScheduleReportQualification", reports);
            site.Page("Reports/ScheduleReportQualification");
        }
    }
}
