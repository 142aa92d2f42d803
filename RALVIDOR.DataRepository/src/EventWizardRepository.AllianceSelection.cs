/*
 * Keeps playoff schedule and alliance data for the currently active event: it adds field timeout
 * breaks at set match positions for each playoff sublevel, checks whether every alliance has its
 * required members, and assigns or clears a team's alliance slot. Each method that reads or writes
 * the database opens its own context from eventContextFactory and filters by
 * systemRepository.CurrentlyActiveRALVIDOREventId. Running InsertFieldTimeoutsPlayoffs again adds
 * nothing new, because it skips breaks whose description already holds the timeout text.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security.AccessControl;

namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository 
    {
        /// <summary>
        /// Adds or extends a break after each listed match number of the active event's playoff
        /// schedule, putting each new break on the day that contains that match.
        /// </summary>
        public void InsertFieldTimeoutsPlayoffs(PlayoffSublevel sublevelParam)
        {
            string timeoutDescription = "Field Timeout*";
            int timeoutLength = 6;
            List<int> breakAfter = new List<int>();
            // Any other sublevel leaves the list empty, so no break is touched, though SaveChanges
            // still runs.
            switch (sublevelParam)
            {
                case PlayoffSublevel.QuarterFinal:
                    breakAfter = new List<int> { 16, 24, 32, 36, 40, 42, 43, 44 };
                    break;
                case PlayoffSublevel.SemiFinal:
                    breakAfter = new List<int> { 8, 12, 16, 18, 19, 20 };
                    break;
                case PlayoffSublevel.Final:
                    breakAfter = new List<int> { 4, 6, 7, 8 };
                    break;
            }

            using (var context = eventContextFactory())
            {
                // Single throws unless the active event has exactly one playoff schedule
                // parameter.
                var scheduleId = context.ScheduleParameters
                    .Where(s => s.TournamentLevel == TournamentLevel.Playoff)
                    .Where(s => s.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Select(s => s.RALVIDORScheduleParameterId).Single();

                // Ordering days by start time lets the running match total below map a match
                // number to the day it falls on.
                var scheduleParameterDays = GetScheduleParameterDays(scheduleId).OrderBy(x => x.StartTime).ToList();

                foreach (var breakPoint in breakAfter)
                {
                    // SingleOrDefault throws if two breaks in this schedule share the same
                    // AfterMatchNumber.
                    var existingBreak = context.ScheduleParameterBreaks
                        .Join(context.ScheduleParameterDays, 
                            b => b.RALVIDORScheduleParameterDayId, 
                            day => day.RALVIDORScheduleParameterDayId, 
                            (b, day) => new { b, day })
                        .Where(x => x.day.RALVIDORScheduleParameterId == scheduleId && x.b.AfterMatchNumber == breakPoint)
                        .Select(x => x.b)
                        .SingleOrDefault();

                    if (existingBreak == null)
                    {
                        int accumulatedHowManyMatches = 0;
                        foreach (var day in scheduleParameterDays)
                        {
                            accumulatedHowManyMatches += day.HowManyMatches;
                            // Example: days with 10 and 20 matches and breakPoint 16 give a total
                            // of 10, which is too small, then 30, so the break goes on the second
                            // day; a breakPoint above the overall total adds no break.
                            if (breakPoint <= accumulatedHowManyMatches)
                            {
                                context.ScheduleParameterBreaks.Add(new ScheduleParameterBreak
                                {
                                    RALVIDORScheduleParameterDayId = day.RALVIDORScheduleParameterDayId,
                                    AfterMatchNumber = breakPoint,
                                    Description = timeoutDescription,
                                    Length = timeoutLength
                                });
                                break;
                            }
                        }
                    }
                    else if (!existingBreak.Description.Contains(timeoutDescription))
                    {
                        // An existing break at the same match is merged rather than duplicated,
                        // e.g. length 10 becomes 16; the Contains check stops a repeat run from
                        // appending twice.
                        existingBreak.Description += " / " + timeoutDescription;
                        existingBreak.Length += timeoutLength;
                    }
                }

                // One save commits every added and changed break together.
                context.SaveChanges();
            }
        }
 
        /// <summary>
        /// Returns false if any alliance from 1 to N lacks a captain, first or second pick, or,
        /// under FourTeam selection, a third pick; an unknown playoff size gives N = 0, so the loop
        /// is skipped and the result is true.
        /// </summary>
        public bool IsAllianceSelectionComplete()
        {
            var allianceSelectionType = systemRepository.CurrentlyActiveAllianceSelectionType;
            var numberofAlliances =
                systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? 16
                : systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.EightAlliance ? 8
                : systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.FourAlliance ? 4
                : systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance ? 6
                : systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.TwoAlliance ? 2
                : 0;
            // new Guid() equals Guid.Empty; a slot whose lookup yields this value counts as
            // unfilled.
            Guid default_RALVIDORTeamID = new Guid();
            bool allianceSelectionCompleted = true;
            var eventParticipants = GetAllTeamsFromEventAsParticipantType(false, true);
            for (int i = 1; i <= numberofAlliances; i++)
            {
                // SingleOrDefault throws if two participants hold the same role in the same
                // alliance.
                var allianceCaptain = eventParticipants.Where(ep => ep.AllianceNumber == i && ep.AllianceParticipantType == AllianceParticipantType.Captain).Select(ep => ep.RALVIDORTeamId).SingleOrDefault();
                var allianceFirstPick = eventParticipants.Where(ep => ep.AllianceNumber == i && ep.AllianceParticipantType == AllianceParticipantType.Round1).Select(ep => ep.RALVIDORTeamId).SingleOrDefault();
                var allianceSecondPick = eventParticipants.Where(ep => ep.AllianceNumber == i && ep.AllianceParticipantType == AllianceParticipantType.Round2).Select(ep => ep.RALVIDORTeamId).SingleOrDefault();
                var allianceThirdPick = eventParticipants.Where(ep => ep.AllianceNumber == i && ep.AllianceParticipantType == AllianceParticipantType.Round3).Select(ep => ep.RALVIDORTeamId).SingleOrDefault();

                if (allianceCaptain == default_RALVIDORTeamID
                    || allianceFirstPick == default_RALVIDORTeamID
                    || allianceSecondPick == default_RALVIDORTeamID
                    || (allianceSelectionType == AllianceSelectionType.FourTeam && allianceThirdPick == default_RALVIDORTeamID)
                    )
                {
                    // The loop keeps going after a gap, but the result cannot change back to true.
                    allianceSelectionCompleted = false;
                }
            }

            return allianceSelectionCompleted;
        }
 
        /// <summary>
        /// Puts a team into an alliance slot and removes whoever held that slot before; passing
        /// None instead clears the team's own alliance number and role.
        /// </summary>
        public void UpdateAllianceAssignment(Guid RALVIDORTeamId, int alliance, AllianceParticipantType participantType)
        {
            using (var context = eventContextFactory())
            {
                if (participantType != AllianceParticipantType.None)
                {
                    var existingParticipant = context.EventParticipants
                        .Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(ep => ep.AllianceNumber == alliance)
                        .SingleOrDefault(ep => ep.AllianceParticipantType == participantType);

                    if (existingParticipant != null)
                    {
                        // The previous holder is cleared and saved in its own SaveChanges before
                        // the new team is set; if the team already held the slot, the same entity
                        // is cleared and then set again.
                        existingParticipant.AllianceNumber = null;
                        existingParticipant.AllianceParticipantType = null;
                        context.SaveChanges();
                    }

                    // Single throws if the team is not a participant of the active event.
                    var sourceParticipant = context.EventParticipants
                            .Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                            .Where(ep => ep.RALVIDORTeamId == RALVIDORTeamId)
                            .Single();

                    sourceParticipant.AllianceNumber = alliance;
                    sourceParticipant.AllianceParticipantType = participantType;
                }
                else
                {
                    var sourceParticipant = context.EventParticipants
                            .Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                            .Where(ep => ep.RALVIDORTeamId == RALVIDORTeamId)
                            .SingleOrDefault();

                    // Clearing both fields removes the team from whatever alliance and role it
                    // had.
                    sourceParticipant.AllianceNumber = null;
                    sourceParticipant.AllianceParticipantType = null;
                }
                // Commits the change to the team's own participant row.
                context.SaveChanges();
            }
        }

    }
}
