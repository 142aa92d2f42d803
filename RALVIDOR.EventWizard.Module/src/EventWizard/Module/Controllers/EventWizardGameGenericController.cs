using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.EventWizard.Module.Interfaces;

namespace RALVIDOR.EventWizard.Module.Controllers
{
    /// <summary>
    /// The event wizard's game-generic part for a game that adds no wizard steps and has no field
    /// lighting: the standard step list, and the match schedule built from the schedule
    /// parameters (days, breaks, cycle time changes) with three stations per alliance.
    /// </summary>
    public class EventWizardGameGenericController : IEventWizardGameGenericController
    {
        private readonly ISystemBaseDataService systemService;
        private readonly IEventWizardDataService dataService;
        private readonly ISettingsDataService settingsService;

        public EventWizardGameGenericController(ISystemBaseDataService systemServiceParam, IEventWizardDataService dataServiceParam, ISettingsWithNotifyDataService settingsServiceParam)
        {
            systemService = systemServiceParam;
            dataService = dataServiceParam;
            settingsService = settingsServiceParam;
        }

        public IEventWizardController EventWizardController { get; set; }

        public bool CanGenerateMatchSchedule => true;

        public LinkedList<WizardInfo> InitializeWizardSteps(LinkedList<WizardInfo> param)
        {
            return param;
        }

        public void ActivateStepView(WizardStep param)
        {
        }

        public void SetFieldToAwardsMode()
        {
        }

        /// <summary>
        /// e.Argument is a Tuple of the schedule parameter id and the tournament level. Matches are
        /// numbered through the days in start time order; each starts one cycle after the one
        /// before, a break after a match adds its length, and a cycle change after a match adjusts
        /// the cycle time for the rest of that day.
        /// </summary>
        public void generateMatchScheduleWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var arg = (Tuple<Guid, TournamentLevel>)e.Argument;
            Guid parameterId = arg.Item1;
            TournamentLevel level = arg.Item2;

            Guid eventId = systemService.CurrentlyActiveRALVIDOREventId;
            PlayoffSizeTypes alliances = systemService.CurrentlyActiveNumberOfAlliances;
            TournamentType tourneyType = systemService.CurrentlyActiveTournamentType;
            int defaultCycleSeconds = dataService.GetScheduleParameterCycleTime(parameterId) * 60;
            DateTime now = DateTime.Now;
            const string createdBy = "Event Wizard";

            var playoffTeams = new Dictionary<int, Guid?[]>();
            if (level == TournamentLevel.Playoff)
            {
                foreach (AllianceSelectionEventWizard alliance in dataService.GetAllAlliances())
                {
                    playoffTeams[alliance.Number] = new[] { alliance.CaptainTeamNumber, alliance.Round1TeamNumber, alliance.Round2TeamNumber }
                        .Select(n => n.HasValue ? (Guid?)dataService.GetTeamFromNumber(n.Value).RALVIDORTeamId : null).ToArray();
                }
            }

            var details = new List<ScheduleDetail>();
            var stations = new List<ScheduleStation>();
            int matchNumber = 0;

            foreach (ScheduleParameterDaysEventWizard day in dataService.GetScheduleDays(parameterId).OrderBy(x => x.StartTime))
            {
                DateTime startTime = day.StartTime;
                int cycleSeconds = defaultCycleSeconds;

                for (int i = 0; i < day.HowManyMatches; i++)
                {
                    matchNumber++;
                    var detail = new ScheduleDetail
                    {
                        RALVIDORScheduleDetailId = Guid.NewGuid(),
                        RALVIDOREventId = eventId,
                        TournamentLevel = level,
                        MatchNumber = matchNumber,
                        FieldType = settingsService.FieldType,
                        Description = RALVIDORStaticValues.WLTGame_MatchNumberAndLevelToDescription(matchNumber, level, alliances, tourneyType),
                        StartTime = startTime,
                        CreatedOn = now,
                        CreatedBy = createdBy,
                        ModifiedOn = now,
                        ModifiedBy = createdBy
                    };
                    details.Add(detail);

                    foreach (AllianceType alliance in new[] { AllianceType.Red, AllianceType.Blue })
                    {
                        Guid?[] teams = null;
                        if (level == TournamentLevel.Playoff)
                        {
                            playoffTeams.TryGetValue(RALVIDORStaticValues.WLTGame_PlayoffFirstRoundMatchNumberAndPlayoffTypeToAllianceNumber(alliances, matchNumber, alliance), out teams);
                        }

                        int s = 0;
                        foreach (StationType station in new[] { StationType.Station1, StationType.Station2, StationType.Station3 })
                        {
                            stations.Add(new ScheduleStation
                            {
                                RALVIDORScheduleDetailId = detail.RALVIDORScheduleDetailId,
                                RALVIDOREventId = eventId,
                                Alliance = alliance,
                                Station = station,
                                RALVIDORTeamId = teams?[s],
                                IsSurrogate = false,
                                CreatedOn = now,
                                CreatedBy = createdBy,
                                ModifiedOn = now,
                                ModifiedBy = createdBy
                            });
                            s++;
                        }
                    }

                    startTime = startTime.AddSeconds(cycleSeconds);
                    foreach (ScheduleParameterBreaksEventWizard dayBreak in day.Breaks.Where(x => x.AfterMatchNumber == matchNumber))
                    {
                        startTime = startTime.AddMinutes(dayBreak.Length);
                    }
                    foreach (ScheduleParameterCyclesEventWizard cycle in day.Cycles.Where(x => x.AfterMatchNumber == matchNumber))
                    {
                        cycleSeconds += (int)cycle.AdjustmentSeconds;
                    }
                }
            }

            dataService.InsertNewSchedule(details, stations);
        }
    }
}
