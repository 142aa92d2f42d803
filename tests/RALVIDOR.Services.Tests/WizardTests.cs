using Autofac;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Regions;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.EventWizard.Module.Controllers;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.EventWizard.Module.Services;
using RALVIDOR.EventWizard.Module.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Input;
using Xunit;

namespace RALVIDOR.Services.Tests
{
    /// <summary>The event wizard (RALVIDOR.EventWizard.Module): its match maker, and its steps on PostgreSQL.</summary>
    public class WizardTests
    {
        [Theory]
        [InlineData(10, 5, MatchMakerQuality.Best)]   // 50 slots: 9 matches, 4 surrogate appearances
        [InlineData(12, 2, MatchMakerQuality.Fair)]   // 24 slots: 4 matches, none
        public void MatchMakerGivesEveryTeamItsMatchesOncePerMatch(int teamCount, int matchesPerTeam, MatchMakerQuality quality)
        {
            var teams = Enumerable.Range(1, teamCount).Select(n => new Team { RALVIDORTeamId = Guid.NewGuid(), TeamNumber = n }).ToList();

            List<MatchMakerResult> schedule = new MatchMakerService().RunMatchMaker(MatchMakerTypes.MatchMaker_14, teams, matchesPerTeam, new List<int> { 4 }, false, quality);

            Assert.Equal(Enumerable.Range(1, (teamCount * matchesPerTeam + 5) / 6), schedule.Select(m => m.MatchNumber));
            var slots = schedule.SelectMany(m => new[]
            {
                Tuple.Create(m.Red1RALVIDORTeamId, m.Red1IsSurrogate), Tuple.Create(m.Red2RALVIDORTeamId, m.Red2IsSurrogate), Tuple.Create(m.Red3RALVIDORTeamId, m.Red3IsSurrogate),
                Tuple.Create(m.Blue1RALVIDORTeamId, m.Blue1IsSurrogate), Tuple.Create(m.Blue2RALVIDORTeamId, m.Blue2IsSurrogate), Tuple.Create(m.Blue3RALVIDORTeamId, m.Blue3IsSurrogate)
            }).ToList();
            Assert.All(schedule.Select((m, i) => slots.Skip(6 * i).Take(6).Select(s => s.Item1)), six => Assert.Equal(6, six.Distinct().Count()));
            Assert.All(teams, t => Assert.Equal(matchesPerTeam, slots.Count(s => s.Item1 == t.RALVIDORTeamId && !s.Item2)));
            Assert.Equal(schedule.Count * 6 - teamCount * matchesPerTeam, slots.Count(s => s.Item2));
            Assert.All(teams, t => Assert.True(slots.Count(s => s.Item1 == t.RALVIDORTeamId && s.Item2) <= 1));
        }

        [Fact]
        public void MatchMakerRefusesTooFewTeamsOrMatches()
        {
            var teams = Enumerable.Range(1, 6).Select(n => new Team { RALVIDORTeamId = Guid.NewGuid(), TeamNumber = n }).ToList();
            var maker = new MatchMakerService();
            Assert.Throws<RALVIDORException>(() => maker.RunMatchMaker(MatchMakerTypes.MatchMaker_14, teams.Take(5).ToList(), 3, null, false));
            Assert.Throws<RALVIDORException>(() => maker.RunMatchMaker(MatchMakerTypes.MatchMaker_14, teams, 0, null, false));
        }

        /// <summary>
        /// The wildcards step: its view binds the Calculate button first, then the step sets the
        /// event's eligibility, data freshness and playoff state; the button asks again and is enabled.
        /// </summary>
        [Fact]
        public void WildcardsCalculateIsEnabledOnceTheStepMeetsItsRequirements()
        {
            var viewModel = new WildcardsViewModel(null, null, null, NullLogger<WildcardsViewModel>.Instance);
            ICommand calculate = viewModel.OnCalculate;
            bool enabled = calculate.CanExecute(null);
            calculate.CanExecuteChanged += (s, e) => enabled = calculate.CanExecute(null);

            viewModel.WildcardEligibleEvent = true;
            viewModel.RALVIDORDataUpToDate = true;
            viewModel.PlayoffsComplete = true;

            Assert.True(enabled);
        }

        /// <summary>
        /// The schedule as the wizard's steps view it, after the level's stations are cleared
        /// (the schedule's matches kept): its matches are still listed.
        /// </summary>
        [Fact]
        public void ScheduleWithoutStationsIsStillViewed()
        {
            int[] numbers = Enumerable.Range(1321, 6).ToArray();
            using (var env = new Env("WZ2").Event(PlayoffSizeTypes.FourAlliance, TournamentType.Regional, numbers))
            {
                env.Schedule(TournamentLevel.Qualification, numbers, numbers);
                var schedule = env.Primary<IEventBaseDataService>();
                schedule.ClearScheduleData(TournamentLevel.Qualification, true);

                List<ScheduleViewEventWizard> view = schedule.ViewSchedule(TournamentLevel.Qualification);
                Assert.Equal(new int?[] { 1, 2 }, view.Select(m => m.MatchNumber));
            }
        }

        /// <summary>
        /// The window's dispatcher, to which a background worker posts its completion: waits for
        /// it and throws what the worker's work threw. The completion itself is not run: the
        /// wizard's completions show their results in its step views (WPF, which Mono can't load).
        /// </summary>
        private class Dispatcher : SynchronizationContext
        {
            private readonly BlockingCollection<RunWorkerCompletedEventArgs> posted = new BlockingCollection<RunWorkerCompletedEventArgs>();

            public override void Post(SendOrPostCallback d, object state) => posted.Add((RunWorkerCompletedEventArgs)state);

            public void WaitForWork()
            {
                Assert.True(posted.TryTake(out RunWorkerCompletedEventArgs completed, TimeSpan.FromMinutes(2)));
                if (completed.Error != null) ExceptionDispatchInfo.Capture(completed.Error).Throw();
            }
        }

        [Fact]
        public void WizardStepsMakeAndActivateAQualificationSchedule()
        {
            int[] numbers = Enumerable.Range(1301, 10).ToArray();
            using (var env = new Env("WZ1").Event(PlayoffSizeTypes.EightAlliance, TournamentType.Regional, numbers))
            {
                var data = env.Get<IEventWizardDataService>();
                // Mono has no WPF: the message box service's members name WPF types, so none is given,
                // and the controller's members that name WPF types (message boxes, step views) can't
                // be compiled here; the steps below use the others and the work those hand on.
                var controller = new EventWizardController(env.Get<ISystemBaseDataService>(), data, env.Get<ISettingsWithNotifyDataService>(),
                    (IEventWizardStepController)Stub.Create(typeof(IEventWizardStepController)), env.Get<IEventWizardGameGenericController>(), env.Get<IMatchMakerService>(),
                    (IBackupService)Stub.Create(typeof(IBackupService)), env.Get<IInfrastructureHubClient>(), null, (IPromptBoxService)Stub.Create(typeof(IPromptBoxService)),
                    (IRegionManager)Stub.Create(typeof(IRegionManager)), env.Get<Func<FieldTypes, Uri, IRankingsDataService>>(), (t, u) => env.Primary<IMatchDataService>(),
                    NullLogger<EventWizardController>.Instance, env.Get<ILifetimeScope>());
                Assert.Equal(env.EventId, controller.CurrentlyActiveRALVIDOREventId());
                Assert.Equal(10, data.GetEventTeamsCount());

                // Schedule step: 5 matches a team need 9 matches of six; one day with a 30 minute break after match 4.
                Guid parameters = data.GetOrMakeRALVIDORScheduleParameterId(TournamentLevel.Qualification);
                data.UpdateScheduleParameters(parameters, 6, 5);
                Assert.Equal(9, controller.CalculateTotalNumberOfMatchesRequired(10, 5, TournamentLevel.Qualification));
                data.AddScheduleDay(parameters);
                Guid day = data.GetScheduleDays(parameters).Single().RALVIDORScheduleParameterDayId;
                var start = new DateTime(2022, 3, 5, 9, 0, 0);
                data.UpdateScheduleDay(day, 9, start);
                data.AddScheduleDayBreak(day);
                data.UpdateBreakDetails(day, 0, "Lunch", 4, 30, true);
                // What VerifyReadyForGenerateSchedule checks (its warning box names a WPF type).
                Assert.Equal(9, data.GetScheduleDays(parameters).Single().HowManyMatches);

                // OnGenerateMatchSchedule shows the busy box and hands this work to a background worker.
                env.Get<IEventWizardGameGenericController>().generateMatchScheduleWorker_DoWork(null, new DoWorkEventArgs(Tuple.Create(parameters, TournamentLevel.Qualification)));
                List<ScheduleDetail> details = data.ScheduleDetail(TournamentLevel.Qualification).OrderBy(d => d.MatchNumber).ToList();
                Assert.Equal(Enumerable.Range(1, 9), details.Select(d => d.MatchNumber));
                Assert.Equal(new[] { 0, 6, 12, 18, 54, 60 }, details.Take(6).Select(d => (int)(d.StartTime.Value - start).TotalMinutes));
                Assert.All(data.ScheduleStation(TournamentLevel.Qualification), s => Assert.Null(s.RALVIDORTeamId));

                // Match maker step, in the background; its completion is posted to the "window".
                var dispatcher = new Dispatcher();
                SynchronizationContext.SetSynchronizationContext(dispatcher);
                try
                {
                    controller.RunMatchMakerFillInSchedule(data.GetAllTeamsFromEventAsTeamType(true), 5, Guid.Empty, env.EventId, TournamentLevel.Qualification, new List<int> { 5 }, false);
                    dispatcher.WaitForWork();
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(null);
                }
                List<ScheduleStation> stations = data.ScheduleStation(TournamentLevel.Qualification);
                Assert.Equal(54, stations.Count);
                Assert.All(env.Teams.Values, t => Assert.Equal(5, stations.Count(s => s.RALVIDORTeamId == t && !s.IsSurrogate)));

                // Schedule activation step.
                Assert.Equal(string.Empty, data.GetCurrentlyPubliclyVisibleSchedulesAsString());
                data.ChangeSchedulePublicVis(TournamentLevel.Qualification, true);
                Assert.Equal("Qualification", data.GetCurrentlyPubliclyVisibleSchedulesAsString());
                Assert.True(data.TournamentLevelHasPlayableSchedule(TournamentLevel.Qualification));
            }
        }
    }
}
