using System;
using System.IO;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using Xunit;

namespace RALVIDOR.Match.Tests
{
    public class Scratch
    {
        static void Try(string what, Action a)
        {
            try { a(); File.AppendAllText("/tmp/probe.log", what + ": ok\n"); } catch (Exception e) { File.AppendAllText("/tmp/probe.log", what + ": " + e + "\n"); }
        }

        [Fact]
        public void Probe()
        {
            Env env = null;
            Try("env", () => env = new Env("mt1"));
            Try("event", () => env.Event(TournamentLevel.Qualification, new[] { 1, 2, 3, 4, 5, 6 }));
            Try("calc", () => env.Get<IGameScoreCalculator>());
            Try("match", () => env.Get<IMatchController>());
            Try("review", () => env.Get<IMatchReviewController>());
            Try("timer", () => env.Get<IMatchTimerService>().Initialize(5, null, null, null));
            Try("mpvm", () => new RALVIDOR.Match.Module.ViewModels.MatchPlayViewModel());
            Try("stationvm", () => typeof(RALVIDOR.Match.Module.ViewModels.MatchPlayViewModel.StationViewModel).GetFields());
            Try("gsdvm", () => new Fake(typeof(IGameSpecificDetailsViewModel)).Proxy.ToString());
            Try("mpvmfake", () => new Fake(typeof(IMatchPlayViewModel)).Proxy.ToString());
            Try("mcvmfake", () => new Fake(typeof(IMatchConfigurationViewModel)).Proxy.ToString());
            env?.Dispose();
            Try("stationfake", () => new Fake(typeof(IStationViewModel)).Proxy.ToString());
        }
    }
}
