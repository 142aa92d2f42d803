using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure.Extensions;
using System.Linq;
using System.Windows.Input;
using Xunit;

namespace RALVIDOR.Shell.Tests
{
    public class ShellTests
    {
        /// <summary>
        /// The toolbar's commands as the Event Manager's shell controller gates them, in the order
        /// wizard, match play, match test, match review, field test, reports, settings, about
        /// ('1' = can open).
        /// The match state arrives by the hub's MatchStatusInfoChanged, whose handler is posted to
        /// the WPF dispatcher; the test calls the handler it posts.
        /// </summary>
        [Fact]
        public void CommandsFollowTheEventTheMatchStateAndTheFieldType()
        {
            using (var env = new Env("SHELL"))
            {
                var settings = env.Get<ISettingsWithNotifyDataService>();
                var shell = env.Get<IEventManagerShellController>();
                ICommand[] commands = { shell.OpenWizard, shell.OpenMatchPlay, shell.OpenMatchTest, shell.OpenMatchReview, shell.OpenFieldTest, shell.OpenReportMenu, shell.OpenSettings, shell.OpenAbout };
                string Open() => string.Concat(commands.Select(c => c.CanExecute(null) ? '1' : '0'));
                void State(MatchStateType s) => Env.Call(shell, "OnMatchStatusInfoChanged", new MatchStatusInfo(s, TournamentLevel.None, 0, 0));

                // Primary field, no active event: matches and reports need the event and its database.
                Assert.Equal("10001011", Open());
                env.Event();
                Assert.Equal("11111111", Open());

                // A match being set up (neither idle nor running) closes every screen.
                State(MatchStateType.WaitingForMatchReady);
                Assert.Equal("00000000", Open());

                // The primary's test match prestarted and running: match test and reports open again;
                // match play keeps its closed state, screens that need an idle match stay closed.
                env.Primary<IMatchDataService>().InsertOrUpdateMatch(FieldTypes.Primary, new IDriverStationConfig[0], null, null, true);
                State(MatchStateType.MatchAuto);
                Assert.Equal("00100100", Open());

                State(MatchStateType.WaitingForPostResults);
                Assert.Equal("11111111", Open());

                // The settings' field type (as SettingsController.SetFieldTypeConfig sets it): the
                // wizard and reports are the primary's, match play and review the primary's or secondary's.
                settings.FieldType = FieldTypes.Practice;
                Assert.Equal(new[] { false, false, false, true, false }, new[] { 0, 1, 3, 4, 5 }.Select(i => commands[i].CanExecute(null)));
                Assert.True(shell.CheckForUpdatesCommand.CanExecute(null));
            }
        }

        /// <summary>
        /// A test match that starts while the shell holds the idle state (the Event Manager opened
        /// with no status received yet, or a missed status): match play closes, as when the match
        /// is set up first.
        /// </summary>
        [Fact]
        public void RunningTestMatchClosesMatchPlayAfterAnIdleState()
        {
            using (var env = new Env("SHELLIDLE"))
            {
                var shell = env.Get<IEventManagerShellController>();
                env.Event();
                env.Primary<IMatchDataService>().InsertOrUpdateMatch(FieldTypes.Primary, new IDriverStationConfig[0], null, null, true);
                Env.Call(shell, "OnMatchStatusInfoChanged", new MatchStatusInfo(MatchStateType.MatchAuto, TournamentLevel.None, 0, 0));
                Assert.False(shell.OpenMatchPlay.CanExecute(null));
                Assert.True(shell.OpenMatchTest.CanExecute(null));
            }
        }
    }

    public class SerializationTests
    {
        /// <summary>RALVIDOR.Infrastructure's XML helpers give back what they wrote.</summary>
        [Fact]
        public void XmlSerializedObjectsDeserializeAsTheirType()
        {
            string xml = new WPAKeyExport { TeamNumber = 1401, WPAKey = "k3yForTeam1401" }.SerializeObject();
            WPAKeyExport key = xml.DeserializeObject<WPAKeyExport>();
            Assert.Equal(1401, key.TeamNumber);
            Assert.Equal("k3yForTeam1401", key.WPAKey);
        }
    }
}
