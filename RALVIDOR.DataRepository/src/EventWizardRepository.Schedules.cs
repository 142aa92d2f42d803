/*
 * Reads and writes schedule data for a tournament level through short-lived contexts from
 * eventContextFactory, each opened, used and disposed within one method. Most queries are scoped
 * to systemRepository.CurrentlyActiveRALVIDOREventId, and stations and matches get their level and
 * event by joining on RALVIDORScheduleDetailId to ScheduleDetails. The insert methods add rows and
 * save once, and the playoff method replaces stations in one save. The check methods report
 * whether matches were played or a finals winner exists, and the visibility methods read or set a
 * public flag for each level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository
    {

        public void InsertNewSchedule(List<ScheduleDetail> scheduleDetails, List<ScheduleStation> scheduleStations)
        {
            using (var dbContext = eventContextFactory())
            {
                // Details and stations are added to the same context and written by the single
                // SaveChanges call below, so both lists are persisted in the same save.
                dbContext.ScheduleDetails.AddRange(scheduleDetails);
                dbContext.Stations.AddRange(scheduleStations);
                dbContext.SaveChanges();
            }
        }

        public void InsertNewSchedule(List<ScheduleStation> scheduleStations)
        {
            using (var dbContext = eventContextFactory())
            {
                // Adds only stations, with no schedule details, and saves them in one SaveChanges
                // call.
                dbContext.Stations.AddRange(scheduleStations);
                dbContext.SaveChanges();
            }
        }
        public List<ScheduleDetail> ScheduleDetail(TournamentLevel tourneyLevel)
        {
            var results = new List<ScheduleDetail>();

            using (var dbContext = eventContextFactory())
            {
                // ToList never yields null, so callers get an empty list when no detail matches
                // the active event and this level.
                results = dbContext
                    .ScheduleDetails
                    .Where(sd => sd.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(sd => sd.TournamentLevel == tourneyLevel)
                    .ToList();
            }

            return results;
        }
        public List<ScheduleStation> ScheduleStation(TournamentLevel tourneyLevel)
        {
            var results = new List<ScheduleStation>();

            using (var dbContext = eventContextFactory())
            {
                // Stations are filtered through the joined ScheduleDetails row, which supplies the
                // event and level, and only the station half of each pair is returned.
                results = dbContext
                    .Stations
                    .Join(dbContext.ScheduleDetails,
                        ss => ss.RALVIDORScheduleDetailId,
                        sd => sd.RALVIDORScheduleDetailId,
                        (ss, sd) => new { ss, sd })
                    .Where(h => h.sd.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(h => h.sd.TournamentLevel == tourneyLevel)
                    .Select(h => h.ss)
                    .ToList();
            }

            return results;
        }
        public void PlayoffsRemovePlaceholderInsertNewScheduleStation(List<ScheduleStation> newStations)
        {
            // The event comes from the first new station, not from the active event. First()
            // throws InvalidOperationException on an empty list before any context is opened.
            var RALVIDOREventId = newStations.First().RALVIDOREventId;
            using (var dbContext = eventContextFactory())
            {
                // This query is only built here. It runs when RemoveRange enumerates it, which
                // loads that event's existing playoff stations into the context so they can be
                // marked for deletion.
                var finalsScheduleStations = dbContext
                    .Stations
                    .Join(dbContext.ScheduleDetails,
                        ss => ss.RALVIDORScheduleDetailId,
                        sd => sd.RALVIDORScheduleDetailId,
                        (ss, sd) => new { ss, sd })
                    .Where(h => h.sd.TournamentLevel == TournamentLevel.Playoff)
                    .Where(h => h.sd.RALVIDOREventId == RALVIDOREventId)
                    .Select(h => h.ss);

                dbContext.Stations.RemoveRange(finalsScheduleStations);
                dbContext.Stations.AddRange(newStations);
                // Removals and additions go out in this one save, so the old playoff stations and
                // the new ones are swapped together.
                dbContext.SaveChanges();
            }
        }

        public bool OneOrMoreMatchesPlayed(TournamentLevel tourneyLevelParam)
        {
            using (var dbContext = eventContextFactory())
            {
                var matches = dbContext
                    .Matches
                    .Join(dbContext.ScheduleDetails,
                        m => m.RALVIDORScheduleDetailId,
                        sd => sd.RALVIDORScheduleDetailId,
                        (m, sd) => new { m, sd })
                    .Where(h => h.sd.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(h => h.sd.TournamentLevel == tourneyLevelParam)
                    .Select(h => h.m);

                // Any joined match row for the active event and level counts. Unlike the range
                // check, matches with a null AutoStartTime are not excluded here.
                if (matches.Count() > 0)
                {
                    return true;
                }

                return false;
            }
        }

        public bool OneOrMoreMatchesPlayedInRange(TournamentLevel tourneyLevelParam, int inclusiveLower, int inclusiveUpper)
        {
            using (var dbContext = eventContextFactory())
            {
                // Like OneOrMoreMatchesPlayed, only matches of the currently active event at this
                // tournament level count. Both bounds are inclusive; for example 3
                // and 5 checks matches 3, 4 and 5.
                return dbContext
                    .Matches
                    .Join(dbContext.ScheduleDetails,
                        m => m.RALVIDORScheduleDetailId,
                        sd => sd.RALVIDORScheduleDetailId,
                        (m, sd) => new { m, sd })
                    .Where(h => h.sd.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(h => h.sd.TournamentLevel == tourneyLevelParam)
                    .Where(h => h.sd.MatchNumber >= inclusiveLower)
                    .Where(h => h.sd.MatchNumber <= inclusiveUpper)
                    .Where(h => h.m.AutoStartTime != null) //don't count test matches or manually deleted matches
                    .Select(h => h.m)
                    .Any();
            }
        }

        public bool EventPlayoffTournamentComplete()
        {
            using (var dbContext = eventContextFactory())
            {
                // SingleOrDefault throws if more than one alliance of the active event has exactly
                // two finals wins. If none has, it returns the default alliance number 0.
                var twoWinners = dbContext
                    .Alliances
                    .Where(a => a.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(a => a.FinalsWins == 2)
                    .Select(a => a.AllianceNumber)
                    .SingleOrDefault();
                // For example, if alliance 3 has FinalsWins of 2, the query yields 3 and the
                // method returns true. With no such alliance, it yields 0 and returns false.
                if (twoWinners == 0)
                {
                    return false;
                }
                return true;
            }
        }
        public string GetCurrentlyPubliclyVisibleSchedulesAsString()
        {
            string outParam = "";
            // Walks every TournamentLevel value in the order Enum.GetValues returns them and keeps
            // only the levels reported as publicly visible.
            foreach (TournamentLevel eTournamentLevel in Enum.GetValues(typeof(TournamentLevel)))
            {
                if (CheckIsTournamentLevelSchedulePubliclyVisible(eTournamentLevel))
                {
                    // The first visible level is added with no separator and later ones follow ",
                    // ". Visible levels A and B give "A, B", and no visible level gives an empty
                    // string.
                    if (string.IsNullOrEmpty(outParam))
                    {
                        outParam = outParam + eTournamentLevel.ToString();
                    }
                    else
                    {
                        outParam = outParam + ", " + eTournamentLevel.ToString();
                    }
                }
            }
            return outParam;
        }
        public void ChangeSchedulePublicVis(TournamentLevel levelParam, bool isPublic)
        {
            using (var dbContext = eventContextFactory())
            {
                // Single() throws unless exactly one schedule parameter row exists for the active
                // event and this level. The flag is then changed on that tracked entity and saved.
                var scheduleParam = dbContext
                    .ScheduleParameters
                    .Where(sp => sp.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(sp => sp.TournamentLevel == levelParam)
                    .Single();

                scheduleParam.IsPublic = isPublic;
                dbContext.SaveChanges();
            }
        }
    }
}
