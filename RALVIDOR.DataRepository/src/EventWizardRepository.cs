/*
 * Manages the data behind an event setup wizard. It creates the active event's database, syncs
 * that event's participant rows from the active registrations in the system database, and adds or
 * edits events and teams. It also reads event and team lists back for display. Every method opens
 * its own context from the injected factories and disposes it before returning. The active event
 * and season come from the system repository, so those must be set before the methods that read
 * them are called.
 */
using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository
    {
        private IWifiPasswordService wifiPasswordService;

        /// <summary>
        /// The system repository, both context factories and the logger go to the base class, and
        /// the methods below use them from there. Only the Wi-Fi password service is kept in this
        /// class.
        /// </summary>
        public EventWizardRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, IWifiPasswordService wifiPasswordServiceParam, ILifetimeScope scopeParam, ILogger<EventWizardRepository> loggerParam) : base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam)
        {
            this.wifiPasswordService = wifiPasswordServiceParam;
        }

        /// <summary>
        /// Does nothing unless the system repository reports an active event. The database and its
        /// tables are created only when the database does not yet exist, so a second call leaves
        /// existing data in place.
        /// </summary>
        public void CurrentlyActiveEventDbCreate()
        {
            logger.LogInformation("Create Event database");
            if (systemRepository.CurrentlyActiveEvent)
            {
                using (IFRCDbEventContext c = eventContextFactory())
                {
                    try
                    {
                        if (!c.DbExists)
                        {
                            c.CreateDb();
                            c.CreateDbTables(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.LogError("Error creating event database", ex);
                        // The error is logged and then rethrown, so callers still see the failure
                        // and a half-built database is not reported as success.
                        throw;
                    }
                }
            }
        }

        public void CurrentlyActiveEventDbUpdateParticipants()
        {
            // CurrentlyActiveRALVIDOREventId is nullable and .Value is read inside the query. With no
            // active event, this throws instead of returning an empty list.
            Guid? CurrentlyActiveRALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId;
            // Participants are built in memory from the system database first, so that all changes
            // to the event database can be made inside one transaction.
            List<EventParticipant> registeredParticipants = new List<EventParticipant>();
            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                // Only active registrations for the active event are copied. Each one becomes a
                // new, active participant, and nothing is saved to the system database.
                foreach (EventRegistration registration in systemContext.EventRegistrations.Where(r => r.RALVIDOREventId == CurrentlyActiveRALVIDOREventId.Value).Where(x => x.IsActive == true))
                {
                    EventParticipant participant = new EventParticipant()
                    {
                        RALVIDOREventId = registration.RALVIDOREventId,
                        RALVIDORTeamId = registration.RALVIDORTeamId,
                        IsActive = true,
                        CreatedBy = "RALVIDOR Database Generator",
                        CreatedOn = DateTime.UtcNow,
                        ModifiedOn = DateTime.UtcNow
                    };
                    registeredParticipants.Add(participant);
                }
            }
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                // The adds and flag changes below are committed together. Any exception rolls all
                // of them back, so the participant table is never left half-synced.
                using (IDbContextTransaction transaction = eventContext.Database.BeginTransaction())
                {
                    try
                    {
                        List<EventParticipant> existingParticipants = eventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == CurrentlyActiveRALVIDOREventId.Value).ToList();

                        // Except and Intersect decide which items are the same by
                        // EventParticipant's own equality. The newly built objects are matched
                        // against loaded rows only as far as that equality allows.
                        IEnumerable<EventParticipant> newParticipants = registeredParticipants.Except(existingParticipants);
                        // Registered participants with no matching row are inserted. AddRange
                        // enumerates the lazy Except result here, before any flags below are
                        // changed.
                        eventContext.EventParticipants.AddRange(newParticipants);
                        // Rows in the event database that have no active registration are kept
                        // rather than deleted. They are marked as added from the UI, so manually
                        // added teams survive a resync.
                        foreach (EventParticipant p in existingParticipants.Except(registeredParticipants))
                        {
                            p.WasAddedFromUI = true;
                            p.ModifiedBy = "RALVIDOR Database Generator";
                            p.ModifiedOn = DateTime.UtcNow;
                        }
                        // For a participant that is now registered again, the matching loaded row
                        // is found by team and event id. Its UI flag is cleared so it counts as
                        // registration-sourced once more.
                        foreach (EventParticipant p in registeredParticipants.Intersect(existingParticipants))
                        {
                            EventParticipant existingParticipant = existingParticipants.Where(ep => ep.RALVIDORTeamId == p.RALVIDORTeamId && ep.RALVIDOREventId == p.RALVIDOREventId).First();
                            if (existingParticipant.WasAddedFromUI)
                            {
                                existingParticipant.WasAddedFromUI = false;
                                existingParticipant.ModifiedBy = "RALVIDOR Database Generator";
                                existingParticipant.ModifiedOn = DateTime.Now;
                            }
                        }
                        eventContext.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        logger.LogError(ex, "Error updating event participants");
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns every event whose tournament's season is active. Each event's tournament and
        /// season are loaded together with its child events, including their own tournaments and
        /// seasons.
        /// </summary>
        public List<EventDetailEventWizard> GetActiveSeasonEvents()
        {
            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                IQueryable<FIRSTEvent> query = systemContext.FIRSTEvents.Include(x => x.Tournament).ThenInclude(x => x.Season)
                                                                        .Include(x => x.ChildEvents).ThenInclude(x => x.Tournament).ThenInclude(x => x.Season)
                                                                        .Where(x => x.Tournament.Season.IsActive);
                // ToList runs the query while the context is still open. The returned list
                // therefore no longer depends on the disposed context.
                return query.Select(x => FromFirstEvent(x)).ToList();
            }
        }
        /// <summary>
        /// The code counts as unique only when no tournament in the system database has exactly
        /// that code. For example, a count of 1 for an existing code returns false.
        /// </summary>
        public bool IsUniqueEventCode(string eventCode)
        {
            int eventCodeCount = 0;
            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                eventCodeCount = systemContext.Tournaments.Where(t => t.TournamentCode == eventCode).Count();
            }

            if (eventCodeCount > 0)
            {
                return false;
            }
            return true;
        }
        public void AddNewEvent(EventDetailEventWizard eventToAdd)
        {
            // A new event always starts inactive, with one field and the local machine's time-zone
            // id. A pin code is set only for practice-day tournaments; every other type gets null.
            FIRSTEvent firstEvent = new FIRSTEvent()
            {
                RALVIDOREventId = eventToAdd.RALVIDOREventId,
                AllianceSelectionType = eventToAdd.SelectionType,
                EventName = eventToAdd.EventName,
                StartDate = eventToAdd.StartDate,
                EndDate = eventToAdd.EndDate,
                City = eventToAdd.City,
                StateProv = eventToAdd.State,
                Country = eventToAdd.Country,
                Venue = eventToAdd.Venue,
                Timezone = TimeZoneInfo.Local.Id,
                IsActive = false,
                AllianceCount = eventToAdd.AllianceCount,
                WasAddedFromUI = eventToAdd.WasAddedFromUI,
                NumberOfFields = 1,
                CreatedOn = DateTime.UtcNow,
                CreatedBy = "RALVIDOR Event Wizard UI",
                ModifiedOn = DateTime.UtcNow,
                PinCode = ((eventToAdd.TournamentType == TournamentType.PracticeDay) ? "0000" : null)
            };

            // The tournament shares the event's id, which is how EditExistingEvent finds both rows
            // again later.
            Tournament tournament = new Tournament()
            {
                RALVIDOREventId = eventToAdd.RALVIDOREventId,
                RALVIDORSeasonId = eventToAdd.RALVIDORSeasonId,
                TournamentType = eventToAdd.TournamentType,
                TournamentCode = eventToAdd.EventCode,
                CreatedOn = DateTime.UtcNow,
                CreatedBy = "RALVIDOR Event Wizard UI",
                ModifiedOn = DateTime.UtcNow
            };

            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                systemContext.Tournaments.Add(tournament);
                systemContext.FIRSTEvents.Add(firstEvent);
                // Both rows are inserted by a single SaveChanges call, so the event and its
                // tournament are stored together.
                systemContext.SaveChanges();
            }
        }
        /// <summary>
        /// Changes are found by comparing the original and edited wizard objects, not the stored
        /// rows. A field that matches in both objects is left as it is in the database, even if the
        /// stored value differs.
        /// </summary>
        public void EditExistingEvent(EventDetailEventWizard originalEvent, EventDetailEventWizard editedEvent)
        {
            bool eventCodeUpdated = false;
            bool eventUpdated = false;
            string updateSource = "Event Wizard Event Edit UI";
            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                // Single throws when the id matches no row or several rows, for both the event and
                // the tournament.
                FIRSTEvent firstEvent = systemContext.FIRSTEvents.Where(e => e.RALVIDOREventId == originalEvent.RALVIDOREventId).Single();
                Tournament tournament = systemContext.Tournaments.Where(t => t.RALVIDOREventId == originalEvent.RALVIDOREventId).Single();

                // String comparisons here are ordinal and case-sensitive, so a code changed only
                // in letter case counts as an update. Only this change stamps the tournament's
                // audit fields.
                if (originalEvent.EventCode != editedEvent.EventCode)
                {
                    tournament.TournamentCode = editedEvent.EventCode;
                    tournament.ModifiedBy = updateSource;
                    tournament.ModifiedOn = DateTime.UtcNow;
                    eventCodeUpdated = true;
                }
                if (originalEvent.EventName != editedEvent.EventName)
                {
                    firstEvent.EventName = editedEvent.EventName;
                    eventUpdated = true;
                }
                if (originalEvent.City != editedEvent.City)
                {
                    firstEvent.City = editedEvent.City;
                    eventUpdated = true;
                }
                if (originalEvent.State != editedEvent.State)
                {
                    firstEvent.StateProv = editedEvent.State;
                    eventUpdated = true;
                }
                if (originalEvent.Country != editedEvent.Country)
                {
                    firstEvent.Country = editedEvent.Country;
                    eventUpdated = true;
                }
                if (originalEvent.Venue != editedEvent.Venue)
                {
                    firstEvent.Venue = editedEvent.Venue;
                    eventUpdated = true;
                }
                if (originalEvent.StartDate != editedEvent.StartDate)
                {
                    firstEvent.StartDate = editedEvent.StartDate;
                    eventUpdated = true;
                }
                if (originalEvent.EndDate != editedEvent.EndDate)
                {
                    firstEvent.EndDate = editedEvent.EndDate;
                    eventUpdated = true;
                }
                if (originalEvent.SelectionType != editedEvent.SelectionType)
                {
                    firstEvent.AllianceSelectionType = editedEvent.SelectionType;
                    eventUpdated = true;
                }
                if (originalEvent.AllianceCount != editedEvent.AllianceCount)
                {
                    firstEvent.AllianceCount = editedEvent.AllianceCount;
                    eventUpdated = true;
                }

                // The event's audit fields are stamped once for any number of changed event
                // fields. An event-code-only change leaves them untouched.
                if (eventUpdated)
                {
                    firstEvent.ModifiedBy = updateSource;
                    firstEvent.ModifiedOn = DateTime.UtcNow;
                }

                // When nothing differs, no save is issued at all.
                if (eventUpdated || eventCodeUpdated)
                {
                    systemContext.SaveChanges();
                }
            }
        }
        /// <summary>
        /// The team is tied to the active season. If no season is active, reading .Value on the
        /// nullable id throws before anything is saved.
        /// </summary>
        public void AddNewTeam(TeamDetailEventWizard teamToAdd)
        {
            // A team created here has no district and is flagged as added from the UI. It starts
            // with an empty registration list, so it is not registered to any event.
            Team team = new Team()
            {
                RALVIDORTeamId = teamToAdd.RALVIDORTeamId,
                RALVIDORDistrictId = null,
                RALVIDORSeasonId = systemRepository.CurrentlyActiveSeasonGuid.Value,
                TeamNumber = teamToAdd.TeamNumber,
                TeamNameLong = teamToAdd.TeamNameLong,
                TeamNameShort = teamToAdd.TeamName,
                City = teamToAdd.City,
                StateProv = teamToAdd.State,
                Country = teamToAdd.Country,
                RookieYear = teamToAdd.RookieYear,
                EventRegistrations = new List<EventRegistration>(),
                CreatedOn = DateTime.UtcNow,
                CreatedBy = "RALVIDOR Event Wizard UI",
                ModifiedOn = DateTime.UtcNow,
                WasAddedFromUI = true,
                IsActive = true
            };

            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                systemContext.Teams.Add(team);
                systemContext.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the value to store back. The source replaces the destination only when both are
        /// non-null and not equal, and only then is the flag set. A null edited value therefore
        /// never clears a stored field.
        /// </summary>
        private T updateIfDifferent<T>(T destination, T source, ref bool updated)
        {
            if (destination == null || source == null)
            {
                return destination;
            }
            // Equals is used instead of == because the generic T has no == operator beyond
            // reference equality. String fields are therefore compared by content.
            if (!destination.Equals(source))
            {
                destination = source;
                updated = true;
            }
            return destination;
        }

        /// <summary>
        /// The team is looked up by the original team number. The number itself can be changed,
        /// since it is also passed through updateIfDifferent.
        /// </summary>
        public void EditExistingTeam(TeamDetailEventWizard originalTeam, TeamDetailEventWizard editedTeam)
        {
            string updateSource = "Event Wizard Team Edit UI";
            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                // Single throws if no team has that number or more than one does.
                Team team = systemContext.Teams.Where(e => e.TeamNumber == originalTeam.TeamNumber).Single();
                bool changed = false;

                // The flag passed by ref collects whether any of the seven fields changed. One
                // save and one audit stamp then cover them all.
                team.TeamNumber = updateIfDifferent(team.TeamNumber, editedTeam.TeamNumber, ref changed);
                team.TeamNameLong = updateIfDifferent(team.TeamNameLong, editedTeam.TeamNameLong, ref changed);
                team.TeamNameShort = updateIfDifferent(team.TeamNameShort, editedTeam.TeamName, ref changed);
                team.City = updateIfDifferent(team.City, editedTeam.City, ref changed);
                team.StateProv = updateIfDifferent(team.StateProv, editedTeam.State, ref changed);
                team.Country = updateIfDifferent(team.Country, editedTeam.Country, ref changed);
                team.RookieYear = updateIfDifferent(team.RookieYear, editedTeam.RookieYear, ref changed);

                if (changed)
                {
                    team.ModifiedBy = updateSource;
                    team.ModifiedOn = DateTime.UtcNow;
                    systemContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Single throws unless exactly one event has the id, so callers get an exception rather
        /// than null for an unknown id.
        /// </summary>
        public string GetEventNameFromRALVIDOREventId(Guid RALVIDOREventId)
        {
            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                return systemContext.FIRSTEvents.Where(e => e.RALVIDOREventId == RALVIDOREventId).Select(e => e.EventName).Single();
            }
        }
        /// <summary>
        /// Reads the event database's participant view in team-number order. When competing-only is
        /// true, teams whose IsActive is null or false are skipped.
        /// </summary>
        public List<TeamDetailEventWizard> GetAllTeams(bool competingOnlyParam)
        {
            List<TeamDetailEventWizard> teamDetailList = new List<TeamDetailEventWizard>();
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                foreach (ParticipantView participant in eventContext.ParticipantsView.OrderBy(x => x.TeamNumber))
                {
                    if (competingOnlyParam == true)
                    {
                        if (participant.IsActive == null || participant.IsActive == false) continue;
                    }
                    // A null IsActive is reported as inactive. Inactive teams never show a
                    // generated key and have a null key status. Location joins City, StateProv and
                    // Country, so "Springfield", "IL", "USA" gives "Springfield, IL USA", and a
                    // null part leaves only its separator.
                    TeamDetailEventWizard teamDetail = new TeamDetailEventWizard()
                    {
                        RALVIDORTeamId = participant.RALVIDORTeamId,
                        IsActive = ((participant.IsActive == null) ? false : participant.IsActive.Value),
                        TeamWasAddedFromUI = participant.TeamWasAddedFromUI,
                        TeamNumber = participant.TeamNumber,

                        TeamName = participant.TeamNameShort,
                        TeamNameLong = participant.TeamNameLong,
                        WPAKeyGenerated = ((participant.IsActive == null || participant.IsActive == false) ? false : (participant.WPAKey != null) ? true : false),
                        WPAKeyStatus = ((participant.IsActive == null || participant.IsActive == false) ? null : (participant.WPAKeyStatus)),
                        RookieYear = participant.RookieYear,
                        Location = participant.City + ", " + participant.StateProv + " " + participant.Country,
                        City = participant.City,
                        State = participant.StateProv,
                        Country = participant.Country
                    };
                    teamDetailList.Add(teamDetail);
                }
            }
            return teamDetailList;
        }
        /// <summary>
        /// Counts only active participant rows whose event id matches the system repository's
        /// active event id.
        /// </summary>
        public int GetEventTeamsCount()
        {
            using (IFRCDbEventContext eventContext = eventContextFactory())
            {
                // Comparing with the nullable id means that when no event is active, only rows
                // with a null RALVIDOREventId could match.
                return eventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).Where(ep => ep.IsActive == true).Count();
            }
        }
    }
}
