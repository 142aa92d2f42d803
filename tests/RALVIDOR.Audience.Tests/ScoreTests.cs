using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Audience.Module.GameSpecific.Controllers;
using RALVIDOR.Audience.Module.GameSpecific.ViewModels;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.WindowsServices.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using Xunit;

namespace RALVIDOR.Audience.Tests
{
    /// <summary>
    /// The 2022 real-time score on the audience display. Under Mono the
    /// RALVIDOR.Audience.Module.GameSpecific controller's score handlers do not run (they queue to
    /// the WPF dispatcher and look the score views up as FrameworkElements), so the score changes
    /// travel from the game side's hub client through the SignalR service's gameSpecificHub to the
    /// audience side's hub client, and go from there into the view model as the controller hands
    /// them on (RTSContainerViewModel.RedScores, ...; the scoring elements carry only fields flagged
    /// in their change mask, which the controller's merge copies).
    /// </summary>
    public class ScoreTests
    {
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A hub client as RALVIDOR.Audience.Module.GameSpecific registers it: timeouts first, then Initialize.</summary>
        private static GameSpecificHubClient Client(Uri hubs)
        {
            var client = new GameSpecificHubClient(hubs, NullLogger<GameSpecificHubClient>.Instance) { ServerTimeout = 30, HandshakeTimeout = 15 };
            client.Initialize();
            return client;
        }

        [Fact]
        public void RealTimeScoreShowsTheScoreChangesOfTheGameHub()
        {
            var hubs = new Uri($"http://127.0.0.1:{FreePort()}/");
            string root = Path.GetDirectoryName(new Uri(typeof(ScoreTests).Assembly.CodeBase).LocalPath);
            using (var host = new WebHostBuilder().UseKestrel().UseContentRoot(root).UseStartup<SignalRStartup>().UseUrls(hubs.ToString()).Build())
            {
                host.Start();
                var game = Client(hubs);
                var audience = Client(hubs);
                var viewModel = new RTSContainerViewModel();
                var arrived = new CountdownEvent(3);
                audience.Hub.On<ScoreChangedData>(nameof(IGameSpecificHubClient.RedScoreChanged), data => { viewModel.RedScores = data; arrived.Signal(); });
                audience.Hub.On<ScoreChangedData>(nameof(IGameSpecificHubClient.BlueScoreChanged), data => { viewModel.BlueScores = data; arrived.Signal(); });
                audience.Hub.On<ScoringElementChangedData>(nameof(IGameSpecificHubClient.RedScoringElementsChanged), data => { viewModel.RedScoringElements = data; arrived.Signal(); });

                game.RedScoreChanged(new ScoreChangedData { AutoPoints = 14, TeleopPoints = 20, TotalPoints = 34, CargoBonusRankingPointAchieved = true }).Wait();
                game.BlueScoreChanged(new ScoreChangedData { AutoPoints = 2, TotalPoints = 8 }).Wait();
                game.RedScoringElementsChanged(new ScoringElementChangedData
                {
                    ScoringElementChanged = ScoringElementChangeType.Auto_Cargo_Achieved | ScoringElementChangeType.Auto_Balls_Total_High | ScoringElementChangeType.Teleop_Balls_Total_High | ScoringElementChangeType.Teleop_Balls_Total_Low,
                    Auto_Cargo_Achieved = true, Auto_Balls_Total_High = 4, Teleop_Balls_Total_High = 6, Teleop_Balls_Total_Low = 3
                }).Wait();

                Assert.True(arrived.Wait(TimeSpan.FromSeconds(20)), "the score changes did not reach the audience side");
                Assert.Equal(34, viewModel.RedTotalScore);
                Assert.Equal(Visibility.Visible, viewModel.RedRPVisibility);
                Assert.Equal(8, viewModel.BlueTotalScore);
                Assert.Equal(Visibility.Hidden, viewModel.BlueRPVisibility);
                // Auto cargo achieved: the bonus target drops to 18; upper 4 + 6, lower 3.
                Assert.Equal("Yellow", viewModel.RedGameSpecifics.CargoBonusColor);
                Assert.Equal("/ 18", viewModel.RedGameSpecifics.CargoBonusString);
                Assert.Equal(10, viewModel.RedGameSpecifics.UpperBallCount);
                Assert.Equal(3, viewModel.RedGameSpecifics.LowerBallCount);
                Assert.Equal(13, viewModel.RedGameSpecifics.TotalBallCount);
                game.Hub.DisposeAsync().Wait();
                audience.Hub.DisposeAsync().Wait();
            }
        }

        /// <summary>
        /// The one hub message of the audience controllers whose handling runs without WPF: the
        /// PLC match status on the RALVIDOR.Audience.Module.GameSpecific controller. Only a status
        /// that flags ScoreReady changes the hold on live scores; the referee-review mark follows
        /// every status outside review.
        /// </summary>
        [Fact]
        public void PlcMatchStatusSetsTheScoreHoldOnlyWhenScoreReadyIsFlagged()
        {
            var controller = new GameSpecificAudienceController(null, null, null, null, null, null, NullLogger<GameSpecificAudienceController>.Instance) { ScoreData = new iScoreData() };

            controller.PLC_MATCH_STATUS_ChangedEvent(new PLCMatchStatusChangedData { MatchStatusChanged = PLC_MATCH_STATUS_Type.RefUnderReview, ScoreReady = true, RefUnderReview = true });
            Assert.False(controller.IsScoreReady);
            Assert.Equal(Visibility.Visible, controller.ScoreData.RefUnderReviewVisibility);

            controller.PLC_MATCH_STATUS_ChangedEvent(new PLCMatchStatusChangedData { MatchStatusChanged = PLC_MATCH_STATUS_Type.ScoreReady, ScoreReady = true });
            Assert.True(controller.IsScoreReady);
            Assert.NotNull(controller.ScoreReadyTimeStamp);
            Assert.Equal(Visibility.Hidden, controller.ScoreData.RefUnderReviewVisibility);
        }
    }
}
