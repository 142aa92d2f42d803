using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Controllers;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xunit;

namespace RALVIDOR.Match.Tests
{
    /// <summary>
    /// RALVIDOR.GameSpecific.Module's 2022 score calculators (GameScoringService,
    /// AllianceScoringService) at a Qualification event, and the game controller's alliance screen
    /// entries, score-ready and commit steps that use them.
    /// </summary>
    public class ScoringTests : IClassFixture<ScoringTests.Fixture>
    {
        public class Fixture : IDisposable
        {
            public readonly Env Env = new Env("mts");
            public Fixture() => Env.Event(TournamentLevel.Qualification);
            public void Dispose() => Env.Dispose();
        }

        private readonly Env env;

        public ScoringTests(Fixture fixture) => env = fixture.Env;

        // Robot entries (auto line, endgame for robots 1-3) and cargo counts of one alliance.
        internal static void Enter(IAllianceScoreCalculator a, RobotAutoLineType[] taxi, RobotEndGameType[] hangar, int autoLower, int autoUpper, int teleopLower, int teleopUpper)
        {
            a.Robot1AutoLine = taxi[0]; a.Robot2AutoLine = taxi[1]; a.Robot3AutoLine = taxi[2];
            a.Robot1EndGameEntry = hangar[0]; a.Robot2EndGameEntry = hangar[1]; a.Robot3EndGameEntry = hangar[2];
            a.Auto_Cargo_Lower = autoLower; a.Auto_Cargo_Upper = autoUpper;
            a.Teleop_Cargo_Lower = teleopLower; a.Teleop_Cargo_Upper = teleopUpper;
        }

        internal static readonly RobotAutoLineType[] TwoTaxis = { RobotAutoLineType.Taxi, RobotAutoLineType.Taxi, RobotAutoLineType.None };
        internal static readonly RobotEndGameType[] HighAndMid = { RobotEndGameType.HighRung, RobotEndGameType.MidRung, RobotEndGameType.None };

        [Fact]
        public void ScoreReadyTotalsTheAlliancesAndSendsThemToTheGameHub()
        {
            var received = new BlockingCollection<ScoreChangedData>();
            var hub = new HubConnectionBuilder().WithUrl(new Uri(Env.Hubs, "gameSpecificHub")).Build();
            hub.On<ScoreChangedData>("RedScoreChanged", received.Add);
            hub.StartAsync().Wait();
            var game = (GameSpecificMatchController)env.Get<IGameGenericMatchController>();
            var red = (IAllianceScoreCalculator)game.RedGenericScoreCalculator;
            var blue = (IAllianceScoreCalculator)game.BlueGenericScoreCalculator;
            red.Reset();

            // Two taxis, 3 lower + 2 upper auto cargo, 9 lower + 4 upper teleop cargo, high and
            // mid rung; blue commits 2 fouls and a tech foul.
            Enter(red, TwoTaxis, HighAndMid, 3, 2, 9, 4);
            Enter(blue, TwoTaxis, HighAndMid, 0, 0, 0, 0);
            blue.FoulCount = 2;
            blue.TechFoulCount = 1;
            Assert.Equal(0, red.TeleopEndgamePoints);   // the hangar counts only once the score is ready
            game.OnScoreReady();

            AllianceScore score = game.MatchScoreObject.RedAllianceScore;
            Assert.Equal(new[] { 4, 14, 18, 17, 16, 16, 67 }, new[] { score.AutoTaxiPoints, score.AutoCargoPoints, score.AutoPoints, score.TeleopCargoPoints, score.EndgamePoints, score.FoulPoints, score.TotalPoints });
            // 5 auto cargo reach the auto threshold (5), so 18 pieces in all meet the short bonus threshold (18).
            Assert.True(score.AutoCargoAchieved);
            Assert.True(score.CargoBonusRankingPointAchieved);
            Assert.True(score.HangarBonusRankingPointAchieved);
            Assert.Equal(0, game.MatchScoreObject.BlueAllianceScore.FoulPoints);
            Assert.True(received.TryTake(out ScoreChangedData sent, 10000));
            Assert.Equal(67, sent.TotalPoints);
            Assert.True(sent.HangarBonusRankingPointAchieved);
            hub.DisposeAsync().Wait();
        }

        [Fact]
        public void CargoBonusLongThresholdPlayoffRankingPointsAndZeroFloor()
        {
            // Without auto cargo the cargo bonus takes the long threshold.
            var red = env.Get<IGameScoreCalculator>().RedAllianceScoreCalculator;
            Enter(red, TwoTaxis, HighAndMid, 4, 0, 15, 0);
            Assert.False(red.AutoCargoAchieved);                 // 4 < 5
            Assert.False(red.CargoBonusRankingPointAchieved);    // 19 pieces < 20
            red.Teleop_Cargo_Lower = 16;
            Assert.True(red.CargoBonusRankingPointAchieved);

            // The total is floored at zero.
            red = env.Get<IGameScoreCalculator>().RedAllianceScoreCalculator;
            Enter(red, TwoTaxis, HighAndMid, 0, 0, 0, 0);
            red.AdjustPoints = -10;
            red.CalculateTotalPoints();
            Assert.Equal(0, red.TotalPoints);

            // Ranking points count only at qualification.
            var calculator = env.Get<IGameScoreCalculator>();
            calculator.ScoreReady = true;
            Enter(calculator.RedAllianceScoreCalculator, TwoTaxis, HighAndMid, 3, 2, 9, 4);
            var system = env.Primary<ISystemBaseDataService>();
            system.CurrentlyActiveTournamentLevel = TournamentLevel.Playoff;
            try
            {
                AllianceScore score = calculator.MatchScoreObject.RedAllianceScore;
                Assert.Equal(16, score.EndgamePoints);
                Assert.False(score.AutoCargoAchieved || score.CargoBonusRankingPointAchieved || score.HangarBonusRankingPointAchieved);
            }
            finally
            {
                system.CurrentlyActiveTournamentLevel = TournamentLevel.Qualification;
            }
        }

        [Fact]
        public void CargoEnteredOnTheAllianceScreenReachesTheCalculator()
        {
            // The match screen's red alliance scoring view model, joined to the game controller as
            // PrepareViews joins it (PrepareViews names the WPF views).
            var game = (GameSpecificMatchController)env.Get<IGameGenericMatchController>();
            var red = (IAllianceScoreCalculator)game.RedGenericScoreCalculator;
            red.Reset();
            var screen = new AllianceScoringViewModel(game, NullLogger<AllianceScoringViewModel>.Instance) { Alliance = AllianceType.Red };
            screen.PropertyChanged += (PropertyChangedEventHandler)Delegate.CreateDelegate(typeof(PropertyChangedEventHandler), game, "RedAllianceScoringChanged");

            // 2 upper cargo in auto (4 points each), 3 lower in teleop (1 each).
            screen.GoalScoring_Auto.Cargo_Upper = 2;
            screen.GoalScoring_Teleop.Cargo_Lower = 3;
            Assert.Equal(new[] { 8, 3, 11 }, new[] { red.AutoCargoPoints, red.TeleopCargoPoints, red.TotalPoints });
        }

        [Fact]
        public void LowerHubSensorErrorSetsTheLowerHubIndicator()
        {
            // The alliance screens as the match screen's views give them; the hub's report handed
            // to the handler as the WPF dispatcher does.
            var game = (GameSpecificMatchController)env.Get<IGameGenericMatchController>();
            var blue = new Fake(typeof(IAllianceScoringViewModel));
            var red = new Fake(typeof(IAllianceScoringViewModel));
            game.BlueAllianceScoringViewModel = (IAllianceScoringViewModel)blue.Proxy;
            game.RedAllianceScoringViewModel = (IAllianceScoringViewModel)red.Proxy;
            try
            {
                typeof(GameSpecificMatchController).GetMethod("HardwareErrors_Changed", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(game, new object[] { new HardwareErrorsChangedData { HardwareErrorsChanged = SensorHardwareErrors.Error_SensorA_Low_Near, Error_SensorA_Low_Near = true } });

                foreach (var screen in new[] { blue, red })
                {
                    Assert.True(screen.Values.TryGetValue("HubLowerErrors", out object lower) && (bool)lower);
                    Assert.False(screen.Values.ContainsKey("HubUpperErrors"));
                    Assert.Equal("Lower Hub sensor errors. Go to Field Test for details.", screen.Values["HubErrorStatusMessage"]);
                }
            }
            finally
            {
                game.BlueAllianceScoringViewModel = game.RedAllianceScoringViewModel = null;
            }
        }

        [Fact]
        public void ValidationNamesEachMissingEntryBlueFirstAndNegativeCargo()
        {
            var calculator = env.Get<IGameScoreCalculator>();
            calculator.BlueAllianceScoreCalculator.Reset();
            calculator.RedAllianceScoreCalculator.Reset();
            calculator.RedAllianceScoreCalculator.Auto_Cargo_Lower = -1;

            Assert.False(calculator.ScoringIsValid(out string[] errors, null, null, false));
            Assert.Equal(13, errors.Length);
            Assert.All(errors.Take(6), e => Assert.StartsWith("Blue Alliance: Robot", e));
            Assert.Equal("Red Alliance: Auto Cargo must be non-negative numbers", errors.Last());
        }

        [Fact]
        public void CommitStoresTheScoreAsOneInitialRecordWithTheTotals()
        {
            var game = (GameSpecificMatchController)env.Get<IGameGenericMatchController>();
            game.BlueGenericScoreCalculator.Reset();
            game.RedGenericScoreCalculator.Reset();
            Enter((IAllianceScoreCalculator)game.RedGenericScoreCalculator, TwoTaxis, HighAndMid, 3, 2, 9, 4);
            game.RedGenericScoreCalculator.CalculateTotalPoints();
            var item = env.Primary<IMatchDataService>().GetEmptyMatchModuleMatchViewItem().Value;

            game.UpdateMatchScore(item, "recount");

            var records = SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(item.ScoreDetails);
            Assert.Equal("Edited Initial: recount", records.Single().Comment);
            Assert.Equal(item.RedScore, records[0].ScoreDetail.RedAllianceScore.TotalPoints);
            Assert.Equal(18, item.RedAutoScore);
        }
    }
}
