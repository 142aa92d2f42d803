using Microsoft.EntityFrameworkCore;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;

namespace RALVIDOR.Data.Tests
{
    public class RepositoryTests
    {
        [Fact]
        public void EventWizardCreatesEventWithTeamsAndParticipants()
        {
            using (var env = new Env("WIZ1", 101, 102, 103))
            {
                var wizard = env.Get<EventWizardRepository>();
                Assert.True(env.Get<EventBaseRepository>().CurrentlyActiveEventDbExists);
                Assert.Equal(new[] { 101, 102, 103 }, wizard.GetAllTeams(true).Select(t => t.TeamNumber));
                Assert.Equal(3, wizard.GetEventTeamsCount());
                wizard.GenerateMissingWPAKeys();
                Assert.True(wizard.GetAllTeams(true).All(t => t.WPAKeyGenerated));
                Assert.Equal("Event WIZ1", wizard.GetEventNameFromRALVIDOREventId(env.EventId));
            }
        }

        [Fact]
        public void MatchIsInsertedUpdatedAndAnOutdatedUpdateIsRefused()
        {
            using (var env = new Env("MAT1", 201))
            {
                var detail = new ScheduleDetail { RALVIDORScheduleDetailId = Guid.NewGuid(), RALVIDOREventId = env.EventId, TournamentLevel = TournamentLevel.Qualification, MatchNumber = 1, FieldType = FieldTypes.Primary, Description = "Qualification 1", CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow };
                var station = new ScheduleStation { RALVIDORScheduleDetailId = detail.RALVIDORScheduleDetailId, RALVIDOREventId = env.EventId, Alliance = AllianceType.Red, Station = StationType.Station1, RALVIDORTeamId = env.TeamIds[0], CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow };
                env.Get<EventWizardRepository>().InsertNewSchedule(new List<ScheduleDetail> { detail }, new List<ScheduleStation> { station });

                var repository = env.Get<MatchRepository>();
                Guid matchId = repository.InsertOrUpdateMatch(detail.RALVIDORScheduleDetailId, FieldTypes.Primary, new IDriverStationConfig[0], null, true).Item1;
                Match stale = repository.GetMatch(matchId);
                repository.UpdateMatchAutoStart(matchId, DateTime.UtcNow);
                Assert.Null(repository.UpdateMatchCycleTime(matchId, TournamentLevel.Qualification));

                Match current = repository.GetMatch(matchId);
                Assert.NotNull(current.AutoStartTime);
                Assert.Equal(8, current.RowVersion.Length);
                Assert.False(stale.RowVersion.SequenceEqual(current.RowVersion));
                stale.RedScore = 42;
                Assert.Throws<DbUpdateConcurrencyException>(() => repository.UpdateMatch(stale));
                current.RedScore = 42;
                repository.UpdateMatch(current);
                Assert.Equal(42, repository.GetMatch(matchId).RedScore);
            }
        }

        [Fact]
        public void SettingsAreWrittenAndRead()
        {
            using (var env = new Env("SET1"))
            {
                var settings = env.Get<SettingsRepository>();
                Assert.Equal(settings.DefaultAutoTime, settings.AutoTime);
                Assert.Equal(IPAddress.None, settings.IP_DriverLightsBlueA);
                settings.AutoTime = 20;
                settings.IP_PLC = IPAddress.Parse("10.0.100.40");
                settings.MatchMakerConfig = (MatchMakerTypes)1;
                settings.SetAudienceOBSIntegrationAddress("display1", "ws://127.0.0.1:4444");
                settings.SetBackgroundGreenScreenColor("display1", System.Windows.Media.Color.FromArgb(255, 1, 2, 3));

                settings = env.Get<SettingsRepository>();
                Assert.Equal(20, settings.AutoTime);
                Assert.Equal(IPAddress.Parse("10.0.100.40"), settings.IP_PLC);
                Assert.Equal((MatchMakerTypes)1, settings.MatchMakerConfig);
                Assert.Equal("ws://127.0.0.1:4444", settings.GetAudienceOBSIntegrationAddress("display1"));
                Assert.Equal(3, settings.GetBackgroundGreenScreenColor("display1").B);
                settings.ResetDefaultAudienceConfiguration("display1");
                Assert.Null(settings.GetAudienceOBSIntegrationAddress("display1"));
            }
        }

        [Fact]
        public void FtaNoteIsCreatedChangedAndListed()
        {
            using (var env = new Env("FTA1", 401))
            {
                var repository = env.Get<FTAAppRepository>();
                var created = repository.Api_CreateNote(env.EventId, null, null, EventNoteTypes.FTAEvent, "Radio check", null, null, "fta");
                byte[] revision = RALVIDOR.Common.Base.ApiResources.ApiHelper.parseRowVersionToByte(created.recordVersion);
                Assert.Equal(EventNoteRevisionResult.Match, repository.Api_CompareEventNoteRevision(env.EventId, EventNoteTypes.FTAEvent, created.noteId, revision));

                var changed = repository.Api_ModifyNote(created.noteId, "Radio checked", null, null, "fta");
                Assert.NotEqual(created.recordVersion, changed.recordVersion);
                Assert.Equal(EventNoteRevisionResult.NoteRevisionMismatch, repository.Api_CompareEventNoteRevision(env.EventId, EventNoteTypes.FTAEvent, created.noteId, revision));

                var notes = repository.Api_GetEventNote(out DateTime? lastModified, null, env.EventId, Guid.Empty);
                Assert.Equal("Radio checked", notes.Single().note);
                Assert.Equal(changed.recordVersion, notes.Single().recordVersion);
                Assert.NotNull(lastModified);
                Assert.Equal("FTA1", repository.Api_GetEventListings(out lastModified, null, Db.SeasonId, env.EventId, Guid.Empty, Guid.Empty, false, null).events.Single().code);
                Assert.Equal(401, repository.Api_GetTeamListings(out lastModified, null, Db.SeasonId, env.EventId, Guid.Empty, Guid.Empty, 1, 65).teams.Single().teamNumber);
            }
        }
    }
}
