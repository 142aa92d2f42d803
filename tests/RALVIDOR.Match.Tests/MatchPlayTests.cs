using Microsoft.AspNetCore.SignalR.Client;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Controllers;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.Match.Module.Controllers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Xunit;

namespace RALVIDOR.Match.Tests
{
    /// <summary>
    /// RALVIDOR.Match.Module's MatchController in Match Test mode with RALVIDOR.GameSpecific.Module's
    /// game controller, the data services, the WCF match timer and driver-station services and the
    /// hubs. Mono cannot compile a method that names a WPF type (Application, MessageBoxButton; Brush
    /// through IStationViewModel): such a step is replaced by entering the state it leads to (Step).
    /// The test plays the screen: the view model (a Fake) and the dispatcher (the Screen, the test
    /// thread's SynchronizationContext when the controller is built), which runs the timer's hub
    /// messages and the work posted to it on the test thread.
    /// </summary>
    public class MatchPlayTests
    {
        private static void Step(object target, string method, params object[] args)
        {
            try { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        private sealed class Screen : System.Threading.SynchronizationContext, IDisposable
        {
            public readonly Env Env;
            public readonly MatchController Controller;
            public readonly Fake View = new Fake(typeof(IMatchPlayViewModel));
            private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
            private readonly HubConnection hub;
            public readonly List<ushort> Seen = new List<ushort>();

            public Screen(string code, params int[] teams)
            {
                Env = new Env(code, s => { s.AutoTime = 2; s.TeleopTime = 2; s.TimeoutTime = 2; s.AutoTeleopTransitionTime = 200; });
                Env.Event(TournamentLevel.Qualification, teams);
                hub = new HubConnectionBuilder().WithUrl(new Uri(Env.Hubs, "infrastructureHub")).Build();
                hub.On<ushort>("MatchTimerChanged", t => work.Add(() => { Seen.Add(t); Controller.MatchTimerChangedEvent(t); }));
                hub.StartAsync().Wait();
                SetSynchronizationContext(this);
                Controller = (MatchController)Env.Get<IMatchController>();
                View.Values["BlueAllianceReady"] = View.Values["RedAllianceReady"] = true;
                Controller.MatchPlayViewModel = (IMatchPlayViewModel)View.Proxy;
                Controller.MatchConfigurationViewModel = (IMatchConfigurationViewModel)new Fake(typeof(IMatchConfigurationViewModel)).Proxy;
                ((GameSpecificMatchController)Controller.GameGenericMatchController).GameSpecificDetailsViewModel = (IGameSpecificDetailsViewModel)new Fake(typeof(IGameSpecificDetailsViewModel)).Proxy;
                // OnOpenMatchTest (MessageBoxButton): test mode, no level, WaitingForPrestart.
                Controller.MatchMode = MatchModeType.Test;
                Controller.CurrentLevel = TournamentLevel.None;
                Step(Controller, "EnterWaitingForPrestart");
            }

            public void Pump(Func<bool> done)
            {
                DateTime end = DateTime.UtcNow.AddSeconds(30);
                while (!done())
                {
                    Assert.True(DateTime.UtcNow < end, "stopped in " + Controller.MatchState);
                    if (work.TryTake(out Action next, 100)) next();
                }
            }

            public override void Post(System.Threading.SendOrPostCallback d, object state) => work.Add(() => d(state));

            // The states the controller showed on the screen, in order.
            public IEnumerable<string> States()
            {
                string last = null;
                foreach (string call in View.Calls.Where(c => c.StartsWith("UpdateButtonStylesAndText:")))
                    if (call != last) yield return (last = call).Substring(26);
            }

            public void Dispose()
            {
                // Nothing pumps the Screen from here on.
                SetSynchronizationContext(null);
                hub.DisposeAsync().Wait();
                Controller.Dispose();
                Env.Dispose();
            }
        }

        [Fact]
        public void TestMatchRunsFromPrestartToWaitingForCommit()
        {
            using (var screen = new Screen("mtp", 11, 12, 13, 21, 22, 23))
            {
                var controller = screen.Controller;

                // OnPreStartOrCancel (MessageBoxButton) hands a prestart to PrepareNetworkImp, which
                // stops at the (null) message box's busy indicator before starting its worker.
                // Its worker inserts the match and sends the stations over WCF to the driver-station
                // service; prestart_RunWorkerCompleted (WPF's Application) would then enter the preview.
                controller.MatchState = MatchStateType.Prestarting;
                Step(controller, "prestart_DoWork", new BackgroundWorker(), new DoWorkEventArgs(Env.Stations(11, 12, 13, 21, 22, 23)));
                Assert.NotEqual(Guid.Empty, controller.CurrentMatchId);
                Assert.Equal(1, screen.View.Values["PlayNumber"]);
                Step(controller, "EnterWaitingForMatchPreview");
                controller.ShowMatchPreviewCommand.Execute(null);
                controller.SetAudienceDisplayCommand.Execute(null);
                Assert.Equal(MatchStateType.WaitingForMatchStart, controller.MatchState);
                // The timer, loaded over WCF with the auto length, said so on the hub.
                screen.Pump(() => screen.Seen.Contains(2));

                // The start command's EnterGameSpecificData reads the stations (Brush) first.
                Step(controller, "EnterMatchAuto");
                screen.Pump(() => controller.MatchState == MatchStateType.WaitingForCommit);

                Assert.Equal(new[] { "WaitingForPrestart", "Prestarting", "WaitingForMatchPreview", "WaitingForSetAudience", "WaitingForMatchReady", "WaitingForMatchStart", "MatchAuto", "MatchTransition", "MatchTeleop", "WaitingForCommit" }, screen.States());
                // The transition timer's tick (MatchTeleop) reached the view on the screen's thread.
                Assert.Empty(screen.View.Calls.Where((c, i) => screen.View.Threads[i] != Environment.CurrentManagedThreadId));
                Assert.True(controller.CommitCommand.CanExecute(null));
                Assert.Contains((ushort)1, screen.Seen);
                using (var db = screen.Env.EventDb())
                {
                    var match = db.Matches.Single(m => m.RALVIDORMatchId == controller.CurrentMatchId);
                    Assert.True(match.AutoStartTime <= match.AutoEndTime && match.AutoEndTime <= match.TeleopStartTime && match.TeleopStartTime <= match.TeleopEndTime);
                }
                // The driver-station service saves the stations' logs on a worker of its own.
                screen.Pump(() => { using (var db = screen.Env.EventDb()) return db.MatchStationLogs.Count(l => l.RALVIDORMatchId == controller.CurrentMatchId) == 6; });
            }
        }

        [Fact]
        public void TimeoutCountsDownAndReturnsToWaitingForPrestart()
        {
            using (var screen = new Screen("mtt"))
            {
                // Below the playoffs the command's preparation (Application) hands straight over.
                screen.Controller.TimeoutStartOrCancelImp(false);
                Assert.Equal(MatchStateType.WaitingForPrestartTO, screen.Controller.MatchState);
                Assert.Equal(VideoSwitchOptions.Timeout, screen.Env.Get<ISettingsDataService>().VideoSwitchOption);
                screen.Pump(() => screen.Controller.MatchState == MatchStateType.WaitingForPrestart);
                Assert.Equal(new ushort[] { 2, 1, 0 }, screen.Seen.Distinct().Take(3).ToArray());
            }
        }
    }
}
