using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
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
            Db.System().Dispose();
            using (var evt = Db.NewEvent("CTX1"))
            {
                evt.Database.EnsureDeleted();
                Assert.False(evt.DbExists);
                evt.CreateDb();
                Assert.True(evt.DbExists);
                evt.CreateDbTables();
                Assert.NotNull(evt.ParticipantsView.ToList());
                Assert.Empty(evt.AwardAssignmentsView.ToList());
                Assert.Empty(evt.AwardAssignmentsHistoricalView.ToList());
                Assert.Empty(evt.AwardAssignmentJudgeView.ToList());
            }
        }
    }
}
