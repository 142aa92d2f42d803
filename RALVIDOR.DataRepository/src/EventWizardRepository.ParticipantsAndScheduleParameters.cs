/*
 * Reads and edits the setup data an event wizard works on: which teams take part in the currently
 * active event and their wireless keys, and a schedule's parameters, days, breaks and cycle-time
 * changes. Each method opens its own context from eventContextFactory, makes its query or edits,
 * and calls SaveChanges before the context is disposed, so no tracked entities are shared between
 * calls. Participant methods are scoped by systemRepository.CurrentlyActiveRALVIDOREventId, while
 * schedule methods are keyed by the ids passed in. Breaks and cycle changes are found by their day
 * id together with AfterMatchNumber, and GetScheduleParameterDays reads all of this back as one
 * nested list per schedule.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.Common.Base;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.EntityFrameworkCore;
using RALVIDOR.Common.Base.Enums;
using System.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using RALVIDOR.Base;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using System.Linq.Expressions;

namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository
    {
        /// <summary>
        /// Turns one team on or off for the currently active event, creating its participant row on
        /// first use so the call works whether or not the team already has one.
        /// </summary>
        public void UpdateEventParticipant(Guid RALVIDORTeamId, bool isCompeting)
        {
            using (IFRCDbEventContext _localEventContext = eventContextFactory())
            {
                // The event id and team id together select the row; FirstOrDefault yields null
                // when the team has no row for this event, which picks the insert branch.
                var eventParticipant = _localEventContext.EventParticipants
                    .Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(ep => ep.RALVIDORTeamId == RALVIDORTeamId)
                    .FirstOrDefault();

                if (eventParticipant == null)
                {

                    // This is not in the CAP provided list of teams so we add it from UI.
                    _localEventContext.EventParticipants.Add(new EventParticipant()
                    {
                        RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                        RALVIDORTeamId = RALVIDORTeamId,
                        IsActive = isCompeting,
                        WasAddedFromUI = true,
                        CreatedBy = "Event Wizard Team Selection UI",
                        CreatedOn = DateTime.UtcNow,
                        ModifiedOn = DateTime.UtcNow
                    });

                }
                else
                {

                    // An existing row keeps its WasAddedFromUI and creation fields; only the
                    // active flag and the modification stamp change.
                    eventParticipant.IsActive = isCompeting;
                    eventParticipant.ModifiedBy = "Event Wizard Team Selection UI";
                    eventParticipant.ModifiedOn = DateTime.UtcNow;

                }
                // One SaveChanges covers either the insert or the update.
                _localEventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Sets IsActive to false on every active participant row of the currently active event; rows stay in
        /// place, so each team can be switched back on later.
        /// </summary>
        public void ClearEventParticipants()
        {
            using (IFRCDbEventContext _localEventContext = eventContextFactory())
            {
                // Rows that are already inactive are not matched, so their ModifiedBy and
                // ModifiedOn stay as they were; all matched rows are written by the single
                // SaveChanges below.
                foreach (var x in _localEventContext.EventParticipants.Where(x => x.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId && x.IsActive == true))
                {
                    x.IsActive = false;                    
                    x.ModifiedBy = "EventWizardRepo ClearEventParticipants";
                    x.ModifiedOn = DateTime.UtcNow;

                }
                _localEventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Gives a key to each participant row of the active event that has none, whether or not
        /// the row is active, and leaves existing keys untouched, so calling it again only fills
        /// rows added since.
        /// </summary>
        public void GenerateMissingWPAKeys()
        {
            using (IFRCDbEventContext _localEventContext = eventContextFactory())
            {
                // ToList loads every participant of the event before the loop starts editing the
                // tracked rows.
                foreach (var x in _localEventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).ToList())
                {
                    if (x.WPAKey == null)
                    {
                        // NextPassword is read once for each row that needs a key, and the new key
                        // is marked NotTested.
                        x.WPAKey = wifiPasswordService.NextPassword;
                        x.WPAKeyStatus = WPAKeyStatusType.NotTested;
                        x.ModifiedBy = "WPA Key Generator";
                        x.ModifiedOn = DateTime.UtcNow;
                    }
                }
                _localEventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Overwrites both values of one schedule parameter row without range checks; First throws
        /// InvalidOperationException when no row has the given id.
        /// </summary>
        public void UpdateScheduleParameters(Guid RALVIDORScheduleParameterId, int cycleTime, int matchesPerTeam)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                var scheduleParameter = eventContext.ScheduleParameters.Where(sp => sp.RALVIDORScheduleParameterId == RALVIDORScheduleParameterId).First();
                scheduleParameter.CycleTime = cycleTime;
                scheduleParameter.MatchesPerTeam = matchesPerTeam;
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Projects only the cycle time column; like the other lookups here, First throws when the
        /// id does not exist.
        /// </summary>
        public int GetScheduleParameterCycleTime(Guid RALVIDORScheduleParameterId)
        {
            int cycleTime;
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                cycleTime = eventContext.ScheduleParameters.Where(sp => sp.RALVIDORScheduleParameterId == RALVIDORScheduleParameterId).Select(sp => sp.CycleTime).First();
            }
            return cycleTime;
        }

        /// <summary>
        /// Same lookup as the cycle-time read, projecting MatchesPerTeam instead.
        /// </summary>
        public int GetScheduleParameterMatchesPerTeam(Guid RALVIDORScheduleParameterId)
        {
            int matchesPerTeam;
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                matchesPerTeam = eventContext.ScheduleParameters.Where(sp => sp.RALVIDORScheduleParameterId == RALVIDORScheduleParameterId).Select(sp => sp.MatchesPerTeam).First();
            }
            return matchesPerTeam;
        }

        /// <summary>
        /// Appends a day to a schedule, placing it one day after the latest day already present, or
        /// at the current local time when the schedule has no days yet.
        /// </summary>
        public void AddScheduleDay(Guid RALVIDORScheduleParameterId)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                DateTime startTime = DateTime.Now;

                // Ordering by StartTime descending and taking the first gives the latest existing
                // day; with no days FirstOrDefault returns default(DateTime).
                DateTime startTimeScheduleDay = eventContext.ScheduleParameterDays.Where(d => d.RALVIDORScheduleParameterId == RALVIDORScheduleParameterId)
                                            .OrderByDescending(d => d.StartTime)
                                            .Select(d => d.StartTime)
                                            .FirstOrDefault();

                // The default value is the sign that no day exists. Example: latest day starts at
                // 09:00 on some date, so the new day starts at 09:00 on the next date.
                if (startTimeScheduleDay != default(DateTime))
                {
                    startTime = startTimeScheduleDay.AddDays(1);
                }

                // The new day starts with zero matches and gets a fresh Guid as its id.
                eventContext.ScheduleParameterDays.Add(new ScheduleParameterDay()
                {
                    RALVIDORScheduleParameterDayId = Guid.NewGuid(),
                    RALVIDORScheduleParameterId = RALVIDORScheduleParameterId,
                    StartTime = startTime,
                    HowManyMatches = 0
                });

                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Overwrites match count and start time of one day; its breaks and cycle changes are not
        /// touched.
        /// </summary>
        public void UpdateScheduleDay(Guid RALVIDORScheduleParameterDayId, int howManyMatches, DateTime startTime)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                var scheduleDay = eventContext.ScheduleParameterDays.Where(sd => sd.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId).First();
                scheduleDay.HowManyMatches = howManyMatches;
                scheduleDay.StartTime = startTime;
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Removes a day together with every break recorded for it, all in one SaveChanges.
        /// </summary>
        public void DeleteScheduleDay(Guid RALVIDORScheduleParameterDayId)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                eventContext.ScheduleParameterBreaks.RemoveRange(eventContext.ScheduleParameterBreaks.Where(sb => sb.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId));
                eventContext.ScheduleParameterDays.Remove(eventContext.ScheduleParameterDays.Where(sd => sd.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId).First());
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Appends a break after the highest AfterMatchNumber already used on the day.
        /// </summary>
        public void AddScheduleDayBreak(Guid RALVIDORScheduleParameterDayId)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                // The cast to int? makes an empty set return null instead of 0, which tells "no
                // breaks yet" apart from "a break after match 0". Example: breaks at 3 and 7 give
                // a new break at 8; no breaks gives 0.
                int? lastAfterMatchNumber = eventContext.ScheduleParameterBreaks.Where(sb => sb.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId).OrderByDescending(sb => sb.AfterMatchNumber).Select(sb => (int?)sb.AfterMatchNumber).FirstOrDefault();
                eventContext.ScheduleParameterBreaks.Add(new ScheduleParameterBreak()
                {
                    RALVIDORScheduleParameterDayId = RALVIDORScheduleParameterDayId,
                    AfterMatchNumber = ((lastAfterMatchNumber != null) ? (int)lastAfterMatchNumber + 1 : 0),
                    Description = "",
                    Length = 0
                });
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Removes every break of the day with this AfterMatchNumber; if none matches, nothing is
        /// removed and SaveChanges has nothing to write.
        /// </summary>
        public void DeleteScheduleDayBreak(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                eventContext.ScheduleParameterBreaks.RemoveRange(eventContext.ScheduleParameterBreaks.Where(sb => sb.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId).Where(sb => sb.AfterMatchNumber == afterMatchNumber));
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Edits the break found by its day id and current AfterMatchNumber; afterMatchNumberNew
        /// may move it to another position in the day.
        /// </summary>
        public void UpdateBreakDetails(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber, string description, int afterMatchNumberNew, int length, bool isLunch)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                var sb = eventContext.ScheduleParameterBreaks
                            .Where(spb => spb.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId)
                            .Where(spb => spb.AfterMatchNumber == afterMatchNumber)
                            .First();

                // AfterMatchNumber is part of how a break is found, so a changed number replaces
                // the row with a new one carrying all the new values instead of editing it in
                // place.
                if (sb.AfterMatchNumber != afterMatchNumberNew)
                {
                    try
                    {
                        ScheduleParameterBreak sbNew = new ScheduleParameterBreak()
                        {
                            RALVIDORScheduleParameterDayId = RALVIDORScheduleParameterDayId,
                            AfterMatchNumber = afterMatchNumberNew,
                            Description = description,
                            Length = length,
                            IsLunch = isLunch
                        };
                        eventContext.ScheduleParameterBreaks.Remove(sb);
                        eventContext.ScheduleParameterBreaks.Add(sbNew);
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // Same number: the row is kept and only its detail fields are overwritten.
                    sb.Description = description;
                    sb.Length = length;
                    sb.IsLunch = isLunch;
                }

                // Saves either the remove-and-add pair or the in-place edit.
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Appends a cycle-time change after the highest AfterMatchNumber used on the day, starting
        /// with no adjustment; numbering follows the same null-means-empty rule as
        /// AddScheduleDayBreak.
        /// </summary>
        public void AddScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                int? lastAfterMatchNumber = eventContext.ScheduleParameterCycles.Where(sc => sc.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId).OrderByDescending(sc => sc.AfterMatchNumber).Select(sc => (int?)sc.AfterMatchNumber).FirstOrDefault();
                eventContext.ScheduleParameterCycles.Add(new ScheduleParameterCycle()
                {
                    RALVIDORScheduleParameterDayId = RALVIDORScheduleParameterDayId,
                    AfterMatchNumber = ((lastAfterMatchNumber != null) ? (int)lastAfterMatchNumber + 1 : 0),
                    AdjustmentSeconds = 0
                });
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Removes every cycle change of the day at this AfterMatchNumber; no match leaves the data
        /// unchanged.
        /// </summary>
        public void DeleteScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                eventContext.ScheduleParameterCycles.RemoveRange(eventContext.ScheduleParameterCycles.Where(sc => sc.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId).Where(sc => sc.AfterMatchNumber == afterMatchNumber));
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Works like UpdateBreakDetails: a changed AfterMatchNumber replaces the row, otherwise
        /// only the adjustment is overwritten.
        /// </summary>
        public void UpdateCycleChangeDetails(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber, int afterMatchNumberNew, int timeAdjustmentSeconds)
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                var sc = eventContext.ScheduleParameterCycles
                            .Where(spc => spc.RALVIDORScheduleParameterDayId == RALVIDORScheduleParameterDayId)
                            .Where(spc => spc.AfterMatchNumber == afterMatchNumber)
                            .First();

                // The replacement row takes the new number and adjustment; the old row is removed
                // in the same SaveChanges.
                if (sc.AfterMatchNumber != afterMatchNumberNew)
                {
                    try
                    {
                        ScheduleParameterCycle scNew = new ScheduleParameterCycle()
                        {
                            RALVIDORScheduleParameterDayId = RALVIDORScheduleParameterDayId,
                            AfterMatchNumber = afterMatchNumberNew,
                            AdjustmentSeconds = timeAdjustmentSeconds
                        };
                        eventContext.ScheduleParameterCycles.Remove(sc);
                        eventContext.ScheduleParameterCycles.Add(scNew);
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // AdjustmentSeconds is stored in seconds, as passed in by the caller.
                    sc.AdjustmentSeconds = timeAdjustmentSeconds;
                }
                eventContext.SaveChanges();
            }
        }

        /// <summary>
        /// Builds one entry per day of the schedule, each holding its breaks and cycle changes
        /// sorted by AfterMatchNumber, from one query for the days plus two queries for each day.
        /// </summary>
        public List<ScheduleParameterDaysEventWizard> GetScheduleParameterDays(Guid RALVIDORScheduleParameterId)
        {
            List<ScheduleParameterDaysEventWizard> result = new List<ScheduleParameterDaysEventWizard>();
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                // Build result set
                foreach (var day in eventContext.ScheduleParameterDays.Where(sd => sd.RALVIDORScheduleParameterId == RALVIDORScheduleParameterId).ToList())
                {
                    // The breaks query is sorted by the database and runs after the day query has
                    // been fully read into a list.
                    List<ScheduleParameterBreaksEventWizard> breaks = new List<ScheduleParameterBreaksEventWizard>();
                    foreach (var b in eventContext.ScheduleParameterBreaks.Where(sb => sb.RALVIDORScheduleParameterDayId == day.RALVIDORScheduleParameterDayId).OrderBy(x => x.AfterMatchNumber).ToList())
                    {
                        breaks.Add(new ScheduleParameterBreaksEventWizard()
                        {
                            RALVIDORScheduleParameterDayId = day.RALVIDORScheduleParameterDayId,
                            AfterMatchNumber = b.AfterMatchNumber,
                            Description = b.Description,
                            Length = b.Length,
                            IsLunch = b.IsLunch
                        });
                    }

                    // Cycle changes are loaded first and then sorted in memory; the resulting
                    // order matches the breaks.
                    List<ScheduleParameterCyclesEventWizard> cycles = new List<ScheduleParameterCyclesEventWizard>();
                    var cycleChanges = eventContext.ScheduleParameterCycles.Where(sc => sc.RALVIDORScheduleParameterDayId == day.RALVIDORScheduleParameterDayId).ToList();
                    cycleChanges = cycleChanges.OrderBy(x => x.AfterMatchNumber).ToList();
                    foreach (var cc in cycleChanges)
                    {
                        // Dividing by 60.0 keeps fractions. Example: 90 seconds gives 1.5 minutes,
                        // and -30 seconds gives -0.5.
                        cycles.Add(new ScheduleParameterCyclesEventWizard()
                        {
                            RALVIDORScheduleParameterDayId = day.RALVIDORScheduleParameterDayId,
                            AfterMatchNumber = cc.AfterMatchNumber,
                            AdjustmentMinutes = cc.AdjustmentSeconds / 60.0
                        });
                    }
                    // Days are added in the order the database returns them, since the day query
                    // has no OrderBy.
                    result.Add(new ScheduleParameterDaysEventWizard()
                    {
                        RALVIDORScheduleParameterDayId = day.RALVIDORScheduleParameterDayId,
                        StartTime = day.StartTime,
                        HowManyMatches = day.HowManyMatches,
                        Breaks = breaks,
                        Cycles = cycles
                    });
                }
            }
            // A schedule with no days yields an empty list, not null.
            return result;
        }
    }
}
