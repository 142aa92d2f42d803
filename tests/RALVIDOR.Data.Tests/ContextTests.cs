using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Linq;
using Xunit;

namespace RALVIDOR.Data.Tests
{
    public class ContextTests
    {
        [Fact]
        public void SystemDatabaseIsCreatedAndKeepsConfigurationValues()
        {
            using (var system = Db.System())
            {
                Assert.True(system.DbExists);
                system.SetSystemConfigValueInt32(SystemConfigKey.AutoTime, 15);
                system.SetSystemConfigValueString(SystemConfigKey.LanguageSelector, "display1", " en-US ");
            }
            using (var system = Db.NewSystem())
            {
                Assert.Equal(15, system.GetSystemConfigValueInt32(SystemConfigKey.AutoTime));
                Assert.Equal("en-US", system.GetSystemConfigValueString(SystemConfigKey.LanguageSelector, "display1"));
            }
        }

        [Fact]
        public void EventDatabaseIsCreatedWithItsViews()
        {
            var teamId = Guid.NewGuid();
            using (var system = Db.System())
            {
                system.Teams.Add(new Team { RALVIDORTeamId = teamId, RALVIDORSeasonId = Db.SeasonId, TeamNumber = 901, TeamNameShort = "T901", City = "Town", StateProv = "ST", Country = "Land", CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow });
                system.SaveChanges();
            }
            using (var evt = Db.NewEvent("CTX1"))
            {
                evt.Database.EnsureDeleted();
                Assert.False(evt.DbExists);
                evt.CreateDb();
                Assert.True(evt.DbExists);
                evt.CreateDbTables();
                // The view lists the system database's teams; this one takes part in no event.
                Assert.Null(evt.ParticipantsView.Single(p => p.RALVIDORTeamId == teamId).RALVIDOREventId);
                Assert.Empty(evt.AwardAssignmentsView.ToList());
                Assert.Empty(evt.AwardAssignmentsHistoricalView.ToList());
                Assert.Empty(evt.AwardAssignmentJudgeView.ToList());
            }
        }
    }
}
