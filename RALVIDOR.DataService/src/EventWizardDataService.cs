/*
 * Serves an event-setup wizard's data needs by sitting on top of a wizard repository and a system
 * repository. Most members forward their arguments straight to one of the two repositories. A few
 * combine several repository reads into derived views: the season's events reordered so upcoming
 * ones come first, per-team match-maker statistics built from a schedule view, and rankings joined
 * to teams. The largest part works out wildcard championship positions from award assignments,
 * fills them from winning and finalist alliance members, and writes them back with announcement
 * scripts. The wizard repository field and the system repository are the only shared state. The
 * wildcard methods read award assignments that other methods here insert or clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using Autofac;
using RALVIDOR.Common.Contract.Models;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Passes the same repository object to the base constructor and keeps its own wizard-typed
    /// reference to it. Base-repository operations are reached by casting that reference to
    /// IEventBaseRepository.
    /// </summary>
    public class EventWizardDataService : EventBaseLocalDataService, IEventWizardDataService
    {
        /// <summary>
        /// Wizard-typed reference to the repository given to the constructor. Members that need
        /// base-repository operations cast this same object rather than holding a second field.
        /// </summary>
        private IEventWizardRepository repository = null;

        /// <summary>
        /// Both repository arguments go to the base constructor. The base supplies the
        /// systemRepository used by several members here.
        /// </summary>
        public EventWizardDataService(ISystemBaseRepository systemRepositoryParam, IEventWizardRepository repositoryParam,
                                    ILifetimeScope parentScopeParam, ILogger<EventWizardDataService> loggerParam) : 
                                    base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
        {
            // Kept here so wizard-specific repository calls need no cast.
            this.repository = repositoryParam;
        }

        /// <summary>
        /// Forwards to the repository with no checks and no return value. Any failure surfaces as
        /// whatever the repository throws.
        /// </summary>
        public void CurrentlyActiveEventDbCreate()
        {
            this.repository.CurrentlyActiveEventDbCreate();
        }

        /// <summary>
        /// Forwards to the repository unchanged. Nothing here decides which participants are
        /// updated.
        /// </summary>
        public void CurrentlyActiveEventDbUpdateParticipants()
        {
            this.repository.CurrentlyActiveEventDbUpdateParticipants();
        }

        /// <summary>
        /// Reads from the system repository rather than the wizard repository, so the result
        /// follows whichever event that repository treats as active.
        /// </summary>
        public TournamentType CurrentlyActiveTournamentType()
        {
            return systemRepository.CurrentlyActiveTournamentType;
        }

        /// <summary>
        /// Splits the season's events at today's date and returns upcoming events first, then past
        /// events, each group sorted by start date and then by event name. Example: events ending
        /// yesterday, today and next week produce today's and next week's events, ordered by their
        /// start dates, followed by yesterday's.
        /// </summary>
        public List<EventDetailEventWizard> GetActiveSeasonEvents()
        {
            var eventDetails = repository.GetActiveSeasonEvents();

            // An event is past only when its end date is before today's date. DateTime.Today has
            // no time of day, so an event ending today stays in the upcoming group.
            var pastEvents = eventDetails
                .Where(x => x.EndDate < DateTime.Today)
                .OrderBy(x => x.StartDate)
                .ThenBy(x => x.EventName)
                .ToList();

            // Except removes the past events using the element type's equality and yields distinct
            // elements. Repeated entries in the upcoming group therefore appear once, while the
            // past group keeps any repeats.
            var upcomingEvents = eventDetails
                .Except(pastEvents)
                .OrderBy(x => x.StartDate)
                .ThenBy(x => x.EventName)
                .ToList();

            // Upcoming events are added before past ones, so the next events head the returned
            // list.
            var returnList = new List<EventDetailEventWizard>();
            returnList.AddRange(upcomingEvents);
            returnList.AddRange(pastEvents);

            return returnList;
        }

        /// <summary>
        /// Forwards the new event to the repository unchanged.
        /// </summary>
        public void AddNewEvent(EventDetailEventWizard eventToAdd)
        {
            repository.AddNewEvent(eventToAdd);
        }

        /// <summary>
        /// Passes both the original and the edited copies, unchanged, to the repository, which
        /// applies the edit.
        /// </summary>
        public void EditExistingEvent(EventDetailEventWizard originalEvent, EventDetailEventWizard editedEvent)
        {
            repository.EditExistingEvent(originalEvent, editedEvent);
        }

        /// <summary>
        /// Forwards the new team to the repository unchanged.
        /// </summary>
        public void AddNewTeam(TeamDetailEventWizard teamToAdd)
        {
            repository.AddNewTeam(teamToAdd);
        }

        /// <summary>
        /// Passes both the original and the edited team copies to the repository unchanged.
        /// </summary>
        public void EditExistingTeam(TeamDetailEventWizard originalTeam, TeamDetailEventWizard editedTeam)
        {
            repository.EditExistingTeam(originalTeam, editedTeam);
        }

        /// <summary>
        /// Copies the active event's PIN into a SecureString one character at a time. The
        /// RALVIDOREventId argument is not used, so the currently active event's PIN is always returned.
        /// </summary>
        public SecureString GetEventCreatePin(Guid RALVIDOREventId)
        {
            // The SecureString starts empty and grows by one character for each character of the
            // active PIN.
            var eventPin = new SecureString();
            
            // Read once from the system repository, so every character comes from the same PIN
            // value.
            String activeEventPin = systemRepository.CurrentlyActiveEventPIN;

            // Characters are appended in order, so the SecureString holds the PIN with the same
            // length and character sequence.
            for (Int32 i = 0; i < activeEventPin.Length; i++)
            {
                Char pinChar = activeEventPin[i];
                eventPin.AppendChar(pinChar);
            }

            // MakeReadOnly is never called, so the returned SecureString is still writable.
            // Disposing of it is left to the caller.
            return eventPin;
        }


        /// <summary>
        /// Uses the IEventBaseRepository form of the repository, as the other base operations in
        /// this class do. isActiveOnly is forwarded unchanged.
        /// </summary>
        public List<Team> GetAllTeamsFromEventAsTeamType(Boolean isActiveOnly)
        {
            return ((IEventBaseRepository)repository).GetAllTeamsFromEventAsTeamType(isActiveOnly);
        }

        /// <summary>
        /// Forwards the competingOnly filter to the wizard repository and returns its list as is.
        /// </summary>
        public List<TeamDetailEventWizard> GetAllTeams(Boolean competingOnly)
        {
            return repository.GetAllTeams(competingOnly);
        }

        /// <summary>
        /// Base-repository call through the same cast. Both filters are forwarded unchanged.
        /// </summary>
        public List<EventParticipant> GetAllTeamsFromEventAsParticipantType(Boolean isActiveOnly, Boolean isOnAllianceOnly)
        {
            return ((IEventBaseRepository)repository).GetAllTeamsFromEventAsParticipantType(isActiveOnly, isOnAllianceOnly);
        }

        /// <summary>
        /// Returns the repository's count directly.
        /// </summary>
        public Int32 GetEventTeamsCount()
        {
            return repository.GetEventTeamsCount();
        }

        /// <summary>
        /// Sets one team's competing flag through the repository, keyed by the team id.
        /// </summary>
        public void UpdateEventParticipant(Guid RALVIDORTeamId, Boolean isCompeting)
        {
            repository.UpdateEventParticipant(RALVIDORTeamId, isCompeting);
        }

        /// <summary>
        /// Forwards to the repository. The clear happens entirely there.
        /// </summary>
        public void ClearEventParticipants()
        {
            repository.ClearEventParticipants();
        }

        /// <summary>
        /// Looks the team up through the system repository rather than the wizard repository.
        /// </summary>
        public Team GetTeamFromNumber(Int32 teamNumber)
        {
            return systemRepository.GetTeamFromNumber(teamNumber);
        }

        /// <summary>
        /// Forwards to the repository. Which teams count as missing a key is decided there.
        /// </summary>
        public void GenerateMissingWPAKeys()
        {
            repository.GenerateMissingWPAKeys();
        }




        /// <summary>
        /// Returns the cycle time the repository stores for the given schedule parameter set.
        /// </summary>
        public Int32 GetScheduleParameterCycleTime(Guid RALVIDORScheduleParameterId)
        {
            return repository.GetScheduleParameterCycleTime(RALVIDORScheduleParameterId);
        }

        /// <summary>
        /// Returns the matches-per-team value the repository stores for the given schedule
        /// parameter set.
        /// </summary>
        public Int32 GetScheduleParameterMatchesPerTeam(Guid RALVIDORScheduleParameterId)
        {
            return repository.GetScheduleParameterMatchesPerTeam(RALVIDORScheduleParameterId);
        }

        /// <summary>
        /// Writes both values in one repository call for the given parameter set.
        /// </summary>
        public void UpdateScheduleParameters(Guid RALVIDORScheduleParameterId, Int32 cycleTime, Int32 matchesPerTeam)
        {
            repository.UpdateScheduleParameters(RALVIDORScheduleParameterId, cycleTime, matchesPerTeam);
        }

        /// <summary>
        /// Clears the level's match data first and its schedule data second, passing false to
        /// ClearScheduleData. RemoveStationsInsertMatchMakerAssignments passes true for the same
        /// flag.
        /// </summary>
        public void ClearMatchAndScheduleData(TournamentLevel tourneyLevel)
        {
            ((IEventBaseRepository)repository).ClearMatchData(tourneyLevel);

            ((IEventBaseRepository)repository).ClearScheduleData(tourneyLevel, false);
        }

        /// <summary>
        /// Adds a day under the given parameter set through the repository.
        /// </summary>
        public void AddScheduleDay(Guid RALVIDORScheduleParameterId)
        {
            repository.AddScheduleDay(RALVIDORScheduleParameterId);
        }

        /// <summary>
        /// Updates a day's match count and start time in one repository call.
        /// </summary>
        public void UpdateScheduleDay(Guid RALVIDORScheduleParameterDayId, Int32 howManyMatches, DateTime startTime)
        {
            repository.UpdateScheduleDay(RALVIDORScheduleParameterDayId, howManyMatches, startTime);
        }

        /// <summary>
        /// Deletes the day with the given id through the repository.
        /// </summary>
        public void DeleteScheduleDay(Guid RALVIDORScheduleParameterDayId)
        {
            repository.DeleteScheduleDay(RALVIDORScheduleParameterDayId);
        }

        /// <summary>
        /// Adds a break to the given day through the repository.
        /// </summary>
        public void AddScheduleDayBreak(Guid RALVIDORScheduleParameterDayId)
        {
            repository.AddScheduleDayBreak(RALVIDORScheduleParameterDayId);
        }

        /// <summary>
        /// A break is identified by its day and the match number it follows.
        /// </summary>
        public void DeleteScheduleDayBreak(Guid RALVIDORScheduleParameterDayId, Int32 afterMatchNumber)
        {
            repository.DeleteScheduleDayBreak(RALVIDORScheduleParameterDayId, afterMatchNumber);
        }

        /// <summary>
        /// afterMatchNumber locates the existing break, and afterMatchNumberNew is the position it
        /// is moved to. All values go to the repository unchanged.
        /// </summary>
        public void UpdateBreakDetails(Guid RALVIDORScheduleParameterDayId, Int32 afterMatchNumber, String description, Int32 afterMatchNumberNew, Int32 length, Boolean isLunch)
        {
            repository.UpdateBreakDetails(RALVIDORScheduleParameterDayId, afterMatchNumber, description, afterMatchNumberNew, length, isLunch);
        }

        /// <summary>
        /// Adds a cycle-time change to the given day through the repository.
        /// </summary>
        public void AddScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId)
        {
            repository.AddScheduleDayCycleChange(RALVIDORScheduleParameterDayId);
        }

        /// <summary>
        /// A cycle change is identified by its day and the match number it follows, as breaks are.
        /// </summary>
        public void DeleteScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId, Int32 afterMatchNumber)
        {
            repository.DeleteScheduleDayCycleChange(RALVIDORScheduleParameterDayId, afterMatchNumber);
        }

        /// <summary>
        /// Moves the change from afterMatchNumber to afterMatchNumberNew and sets its time
        /// adjustment in seconds, all through one repository call.
        /// </summary>
        public void UpdateCycleChangeDetails(Guid RALVIDORScheduleParameterDayId, Int32 afterMatchNumber, Int32 afterMatchNumberNew, Int32 timeAdjustmentSeconds)
        {
            repository.UpdateCycleChangeDetails(RALVIDORScheduleParameterDayId, afterMatchNumber, afterMatchNumberNew, timeAdjustmentSeconds);
        }

        /// <summary>
        /// Exposed as GetScheduleDays but calls the repository's GetScheduleParameterDays.
        /// </summary>
        public List<ScheduleParameterDaysEventWizard> GetScheduleDays(Guid RALVIDORScheduleParameterId)
        {
            return repository.GetScheduleParameterDays(RALVIDORScheduleParameterId);
        }



        /// <summary>
        /// Inserts details and stations together. RemoveStationsInsertMatchMakerAssignments uses a
        /// stations-only overload instead.
        /// </summary>
        public void InsertNewSchedule(List<ScheduleDetail> scheduleDetails, List<ScheduleStation> scheduleStations)
        {
            repository.InsertNewSchedule(scheduleDetails, scheduleStations);
        }

        /// <summary>
        /// Returns the repository's schedule details for the given level.
        /// </summary>
        public List<ScheduleDetail> ScheduleDetail(TournamentLevel tourneyLevel)
        {
            return repository.ScheduleDetail(tourneyLevel);
        }

        /// <summary>
        /// Returns the repository's schedule stations for the given level.
        /// </summary>
        public List<ScheduleStation> ScheduleStation(TournamentLevel tourneyLevel)
        {
            return repository.ScheduleStation(tourneyLevel);
        }

        /// <summary>
        /// Forwards the new playoff stations to the repository in a single call.
        /// </summary>
        public void PlayoffsRemovePlaceholderInsertNewScheduleStation(List<ScheduleStation> newStations)
        {
            repository.PlayoffsRemovePlaceholderInsertNewScheduleStation(newStations);
        }

        /// <summary>
        /// Forwards the level to the repository and returns its answer unchanged.
        /// </summary>
        public Boolean OneOrMoreMatchesPlayed(TournamentLevel tourneyLevelParam)
        {
            return repository.OneOrMoreMatchesPlayed(tourneyLevelParam);
        }

        /// <summary>
        /// Returns the repository's string unchanged. Its format is decided there.
        /// </summary>
        public String GetCurrentlyPubliclyVisibleSchedulesAsString()
        {
            return repository.GetCurrentlyPubliclyVisibleSchedulesAsString();
        }

        /// <summary>
        /// Sets public visibility for one level's schedule.
        /// </summary>
        public void ChangeSchedulePublicVis(TournamentLevel levelParam, Boolean isPublic)
        {
            repository.ChangeSchedulePublicVis(levelParam, isPublic);
        }

        /// <summary>
        /// Forwards the playoff sublevel to the repository.
        /// </summary>
        public void InsertFieldTimeoutsPlayoffs(PlayoffSublevel sublevelParam)
        {
            repository.InsertFieldTimeoutsPlayoffs(sublevelParam);
        }

        /// <summary>
        /// Clears the level's schedule data with the flag set to true, then inserts the new
        /// stations through the stations-only InsertNewSchedule overload. The clear runs first, so
        /// the insert goes into a level whose schedule data has just been cleared.
        /// </summary>
        public void RemoveStationsInsertMatchMakerAssignments(TournamentLevel tourneyLevel, List<ScheduleStation> newStations)
        {
            ((IEventBaseRepository)repository).ClearScheduleData(tourneyLevel, true);
            repository.InsertNewSchedule(newStations);
        }

        /// <summary>
        /// Builds one statistics entry per team from the level's schedule view. For each match and
        /// each filled red or blue slot, it counts a scheduled match, records the filled slots on
        /// the same alliance as partners, records every filled slot of the other alliance as
        /// opponents, and counts surrogate appearances. A second pass adds distinct counts and
        /// summary strings, then the list is sorted by team number and entries with team number 0
        /// are removed.
        /// </summary>
        public List<MatchMakerStatisticsEventWizard> GetMatchMakerScheduleStatistics(TournamentLevel tourneyLevel)
        {
            List<ScheduleViewEventWizard> scheduleView = ((IEventBaseRepository)repository).ViewSchedule(tourneyLevel);

            List<MatchMakerStatisticsEventWizard> matchMakerStats = new List<MatchMakerStatisticsEventWizard>();

            foreach (ScheduleViewEventWizard match in scheduleView)
            {
                // Red-side team numbers for this match. Every blue slot below takes this list as
                // its opponents.
                List<Int32> opponentsInThisMatch = new List<Int32>();
                if (match.Red1TeamNumber != null)
                {
                    opponentsInThisMatch.Add(match.Red1TeamNumber.Value);
                }
                if (match.Red2TeamNumber != null)
                {
                    opponentsInThisMatch.Add(match.Red2TeamNumber.Value);
                }
                if (match.Red3TeamNumber != null)
                {
                    opponentsInThisMatch.Add(match.Red3TeamNumber.Value);
                }

                // Blue-side team numbers for this match. Every red slot below takes this list as
                // its opponents.
                List<Int32> opponentsInThisMatch2 = new List<Int32>();
                if (match.Blue1TeamNumber != null)
                {
                    opponentsInThisMatch2.Add(match.Blue1TeamNumber.Value);
                }
                if (match.Blue2TeamNumber != null)
                {
                    opponentsInThisMatch2.Add(match.Blue2TeamNumber.Value);
                }
                if (match.Blue3TeamNumber != null)
                {
                    opponentsInThisMatch2.Add(match.Blue3TeamNumber.Value);
                }


                // All six slot blocks follow one pattern: partners are the other filled slots on
                // the same alliance, opponents are the other alliance's list, and the local
                // surrogate flag is set from that slot's own IsSurrogate property. Here the local
                // red2IsSurrogate is set from Red1IsSurrogate.
                if (match.Red1TeamNumber != null)
                {
                    List<Int32> alliancePartnersInThisMatch = new List<Int32>();
                    Boolean red2IsSurrogate = false;
                    if (match.Red2TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Red2TeamNumber.Value);
                    }
                    if (match.Red3TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Red3TeamNumber.Value);
                    }
                    // Comparing with true counts only an explicit true value as a surrogate
                    // appearance.
                    if (match.Red1IsSurrogate == true)
                    {
                        red2IsSurrogate = true;
                    }

                    // Linear search for this team's entry. Entries are added only when none
                    // exists, so each team number appears at most once and SingleOrDefault finds
                    // zero or one.
                    MatchMakerStatisticsEventWizard matchMakerStatsItem = matchMakerStats.Where(team => team.TeamNumber == match.Red1TeamNumber).SingleOrDefault();

                    if (matchMakerStatsItem == null)
                    {
                        // First appearance of the team. Both lists are copied into new List
                        // instances because the opponents list is shared by every slot on this
                        // alliance, and later AddRange calls on one entry must not change the
                        // others.
                        matchMakerStats.Add(new MatchMakerStatisticsEventWizard
                        {
                            TeamNumber = match.Red1TeamNumber.Value,
                            ScheduledMatches = 1,
                            AlliancePartnerTeams = new List<Int32>(alliancePartnersInThisMatch),
                            OpponentTeams = new List<Int32>(opponentsInThisMatch2),
                            SurrogateMatches = red2IsSurrogate ? 1 : 0
                        });
                    }
                    else
                    {
                        // Later appearances append this match's partners and opponents and keep
                        // repeats, so the second pass can report how often each pairing occurs.
                        matchMakerStatsItem.ScheduledMatches++;
                        matchMakerStatsItem.AlliancePartnerTeams.AddRange(alliancePartnersInThisMatch);
                        matchMakerStatsItem.OpponentTeams.AddRange(opponentsInThisMatch2);
                        if (red2IsSurrogate)
                        {
                            matchMakerStatsItem.SurrogateMatches += 1;
                        }
                    }
                }

                // Same pattern for the second red slot. The local red3IsSurrogate is set from
                // Red2IsSurrogate.
                if (match.Red2TeamNumber != null)
                {
                    List<Int32> alliancePartnersInThisMatch = new List<Int32>();
                    Boolean red3IsSurrogate = false;
                    if (match.Red1TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Red1TeamNumber.Value);
                    }
                    if (match.Red3TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Red3TeamNumber.Value);
                    }

                    if (match.Red2IsSurrogate == true)
                    {
                        red3IsSurrogate = true;
                    }

                    MatchMakerStatisticsEventWizard matchMakerStatsItem = matchMakerStats.Where(team => team.TeamNumber == match.Red2TeamNumber).SingleOrDefault();

                    if (matchMakerStatsItem == null)
                    {
                        matchMakerStats.Add(new MatchMakerStatisticsEventWizard
                        {
                            TeamNumber = match.Red2TeamNumber.Value,
                            ScheduledMatches = 1,
                            AlliancePartnerTeams = new List<Int32>(alliancePartnersInThisMatch),
                            OpponentTeams = new List<Int32>(opponentsInThisMatch2),
                            SurrogateMatches = red3IsSurrogate ? 1 : 0
                        });
                    }
                    else
                    {
                        matchMakerStatsItem.ScheduledMatches++;
                        matchMakerStatsItem.AlliancePartnerTeams.AddRange(alliancePartnersInThisMatch);
                        matchMakerStatsItem.OpponentTeams.AddRange(opponentsInThisMatch2);
                        if (red3IsSurrogate)
                        {
                            matchMakerStatsItem.SurrogateMatches += 1;
                        }
                    }
                }

                // Same pattern for the third red slot. The local red1IsSurrogate is set from
                // Red3IsSurrogate.
                if (match.Red3TeamNumber != null)
                {
                    List<Int32> alliancePartnersInThisMatch = new List<Int32>();
                    Boolean red1IsSurrogate = false;
                    if (match.Red1TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Red1TeamNumber.Value);
                    }
                    if (match.Red2TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Red2TeamNumber.Value);
                    }

                    if (match.Red3IsSurrogate == true)
                    {
                        red1IsSurrogate = true;
                    }

                    MatchMakerStatisticsEventWizard matchMakerStatsItem = matchMakerStats.Where(team => team.TeamNumber == match.Red3TeamNumber).SingleOrDefault();

                    if (matchMakerStatsItem == null)
                    {
                        matchMakerStats.Add(new MatchMakerStatisticsEventWizard
                        {
                            TeamNumber = match.Red3TeamNumber.Value,
                            ScheduledMatches = 1,
                            AlliancePartnerTeams = new List<Int32>(alliancePartnersInThisMatch),
                            OpponentTeams = new List<Int32>(opponentsInThisMatch2),
                            SurrogateMatches = red1IsSurrogate ? 1 : 0
                        });
                    }
                    else
                    {
                        matchMakerStatsItem.ScheduledMatches++;
                        matchMakerStatsItem.AlliancePartnerTeams.AddRange(alliancePartnersInThisMatch);
                        matchMakerStatsItem.OpponentTeams.AddRange(opponentsInThisMatch2);
                        if (red1IsSurrogate)
                        {
                            matchMakerStatsItem.SurrogateMatches += 1;
                        }
                    }
                }

                // Blue slots mirror the red ones but take their opponents from the red-side list.
                if (match.Blue1TeamNumber != null)
                {
                    List<Int32> alliancePartnersInThisMatch = new List<Int32>();
                    Boolean blue2IsSurrogate = false;
                    if (match.Blue2TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Blue2TeamNumber.Value);
                    }
                    if (match.Blue3TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Blue3TeamNumber.Value);
                    }
                    if (match.Blue1IsSurrogate == true)
                    {
                        blue2IsSurrogate = true;
                    }

                    MatchMakerStatisticsEventWizard matchMakerStatsItem = matchMakerStats.Where(team => team.TeamNumber == match.Blue1TeamNumber).SingleOrDefault();

                    if (matchMakerStatsItem == null)
                    {
                        matchMakerStats.Add(new MatchMakerStatisticsEventWizard
                        {
                            TeamNumber = match.Blue1TeamNumber.Value,
                            ScheduledMatches = 1,
                            AlliancePartnerTeams = new List<Int32>(alliancePartnersInThisMatch),
                            OpponentTeams = new List<Int32>(opponentsInThisMatch),
                            SurrogateMatches = blue2IsSurrogate ? 1 : 0
                        });
                    }
                    else
                    {
                        matchMakerStatsItem.ScheduledMatches++;
                        matchMakerStatsItem.AlliancePartnerTeams.AddRange(alliancePartnersInThisMatch);
                        matchMakerStatsItem.OpponentTeams.AddRange(opponentsInThisMatch);
                        if (blue2IsSurrogate)
                        {
                            matchMakerStatsItem.SurrogateMatches += 1;
                        }
                    }
                }

                // Second blue slot. The local blue3IsSurrogate is set from Blue2IsSurrogate.
                if (match.Blue2TeamNumber != null)
                {
                    List<Int32> alliancePartnersInThisMatch = new List<Int32>();
                    Boolean blue3IsSurrogate = false;
                    if (match.Blue1TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Blue1TeamNumber.Value);
                    }
                    if (match.Blue3TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Blue3TeamNumber.Value);
                    }
                    if (match.Blue2IsSurrogate == true)
                    {
                        blue3IsSurrogate = true;
                    }

                    MatchMakerStatisticsEventWizard matchMakerStatsItem = matchMakerStats.Where(team => team.TeamNumber == match.Blue2TeamNumber).SingleOrDefault();

                    if (matchMakerStatsItem == null)
                    {
                        matchMakerStats.Add(new MatchMakerStatisticsEventWizard
                        {
                            TeamNumber = match.Blue2TeamNumber.Value,
                            ScheduledMatches = 1,
                            AlliancePartnerTeams = new List<Int32>(alliancePartnersInThisMatch),
                            OpponentTeams = new List<Int32>(opponentsInThisMatch),
                            SurrogateMatches = blue3IsSurrogate ? 1 : 0
                        });
                    }
                    else
                    {
                        matchMakerStatsItem.ScheduledMatches++;
                        matchMakerStatsItem.AlliancePartnerTeams.AddRange(alliancePartnersInThisMatch);
                        matchMakerStatsItem.OpponentTeams.AddRange(opponentsInThisMatch);
                        if (blue3IsSurrogate)
                        {
                            matchMakerStatsItem.SurrogateMatches += 1;
                        }
                    }
                }

                // Third blue slot. The local blue1IsSurrogate is set from Blue3IsSurrogate.
                if (match.Blue3TeamNumber != null)
                {
                    List<Int32> alliancePartnersInThisMatch = new List<Int32>();
                    Boolean blue1IsSurrogate = false;
                    if (match.Blue1TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Blue1TeamNumber.Value);
                    }
                    if (match.Blue2TeamNumber != null)
                    {
                        alliancePartnersInThisMatch.Add(match.Blue2TeamNumber.Value);
                    }
                    if (match.Blue3IsSurrogate == true)
                    {
                        blue1IsSurrogate = true;
                    }

                    MatchMakerStatisticsEventWizard matchMakerStatsItem = matchMakerStats.Where(team => team.TeamNumber == match.Blue3TeamNumber).SingleOrDefault();

                    if (matchMakerStatsItem == null)
                    {
                        matchMakerStats.Add(new MatchMakerStatisticsEventWizard
                        {
                            TeamNumber = match.Blue3TeamNumber.Value,
                            ScheduledMatches = 1,
                            AlliancePartnerTeams = new List<Int32>(alliancePartnersInThisMatch),
                            OpponentTeams = new List<Int32>(opponentsInThisMatch),
                            SurrogateMatches = blue1IsSurrogate ? 1 : 0
                        });
                    }
                    else
                    {
                        matchMakerStatsItem.ScheduledMatches++;
                        matchMakerStatsItem.AlliancePartnerTeams.AddRange(alliancePartnersInThisMatch);
                        matchMakerStatsItem.OpponentTeams.AddRange(opponentsInThisMatch);
                        if (blue1IsSurrogate)
                        {
                            matchMakerStatsItem.SurrogateMatches += 1;
                        }
                    }
                }
            }


            // Turns each entry's raw partner and opponent lists, which still contain repeats, into
            // distinct counts and display strings.
            foreach (MatchMakerStatisticsEventWizard matchMakerItem in matchMakerStats)
            {
                // Sorting first makes Distinct, which keeps first-seen order, return the teams in
                // ascending order. The summary string is therefore numeric.
                matchMakerItem.AlliancePartnerTeams.Sort();
                List<Int32> distinctPartners = matchMakerItem.AlliancePartnerTeams.Distinct().ToList();
                // Counts distinct partners, not partner appearances.
                matchMakerItem.AlliancePartnersCount = distinctPartners.Count();
                foreach (Int32 team in distinctPartners)
                {
                    // Example: partners [10, 10, 25] give a count of 2 and the string "10(2), 25,
                    // ". Every string ends with a comma and a space.
                    var teamCount = matchMakerItem.AlliancePartnerTeams.Where(t => t == team).Count();
                    if (teamCount > 1)
                    {
                        matchMakerItem.AlliancePartnersString += (team.ToString() + "(" + teamCount.ToString() + "), ");
                    }
                    else
                    {
                        matchMakerItem.AlliancePartnersString += team.ToString() + ", ";
                    }
                }

                // Opponents get the same sort, distinct count and string treatment as partners.
                matchMakerItem.OpponentTeams.Sort();
                List<Int32> distinctOpponents = matchMakerItem.OpponentTeams.Distinct().ToList();
                matchMakerItem.OpponentsCount = distinctOpponents.Count();
                foreach (Int32 team in distinctOpponents)
                {
                    var teamCount = matchMakerItem.OpponentTeams.Where(t => t == team).Count();
                    if (teamCount > 1)
                    {
                        matchMakerItem.OpponentsString += (team.ToString() + "(" + teamCount.ToString() + "), ");
                    }
                    else
                    {
                        matchMakerItem.OpponentsString += (team.ToString() + ", ");
                    }
                }
            }

            // Sorts by team number ascending, then drops entries with team number 0. Those numbers
            // are still counted inside other teams' partner and opponent lists.
            matchMakerStats = matchMakerStats.OrderBy(x => x.TeamNumber).ToList();
            matchMakerStats.RemoveAll(x => x.TeamNumber == 0);
            return matchMakerStats;
        }

        /// <summary>
        /// Returns the repository's answer unchanged.
        /// </summary>
        public bool IsAllianceSelectionComplete()
        {
            return repository.IsAllianceSelectionComplete();
        }

        /// <summary>
        /// Assigns the team to an alliance in the given participant role through the repository.
        /// </summary>
        public void UpdateAllianceAssignment(Guid ralvidorTeamId, Int32 alliance, AllianceParticipantType participantType)
        {
            repository.UpdateAllianceAssignment(ralvidorTeamId, alliance, participantType);
        }

        /// <summary>
        /// Joins the repository's rankings to all event teams (false requests active and inactive
        /// teams alike) by team id, in ascending ranking order. A ranking whose team id matches no
        /// team is skipped.
        /// </summary>
        public List<AllianceSelectionRankingEventWizard> ViewAllianceSelectionTypeRankings()
        {
            var rankings = new List<AllianceSelectionRankingEventWizard>();

            var masterRankings = repository.GetAllTeamRankings();

            var teams = ((IEventBaseRepository)repository).GetAllTeamsFromEventAsTeamType(false);

            foreach (var teamRanking in masterRankings.OrderBy(x => x.Ranking))
            {
                // SingleOrDefault returns null when no team matches. It throws if two teams share
                // the same id.
                var teamMatch = teams.Where(t => t.RALVIDORTeamId == teamRanking.RALVIDORTeamId).SingleOrDefault();

                if (teamMatch != null)
                {
                    rankings.Add(new AllianceSelectionRankingEventWizard
                    {
                        TeamNumber = teamMatch.TeamNumber,
                        Rank = teamRanking.Ranking
                    });
                }
            }

            return rankings;
        }

        /// <summary>
        /// Forwards the alliance, the outgoing role and the incoming team number to the repository.
        /// </summary>
        public void DoNewAlternateSubstitution(Int32 allianceNumber, AllianceParticipantType participantTypeOut, Int32 newTeamNumber)
        {
            repository.DoNewAlternateSubstitution(allianceNumber, participantTypeOut, newTeamNumber);
        }

        /// <summary>
        /// Undoes the substitution for the given alliance through the repository.
        /// </summary>
        public void UndoAlternateSubstitution(Int32 allianceNumber)
        {
            repository.UndoAlternateSubstitution(allianceNumber);
        }

        /// <summary>
        /// Clears the award assignments before asking the repository to insert the defaults for the
        /// given tournament type. The two calls run in that order.
        /// </summary>
        public void RestoreDefaultAwards(TournamentType tourneyType)
        {
            ClearAwardAssignments();
            repository.InsertDefaultAwardAssignments(tourneyType);
        }

        /// <summary>
        /// Returns all award assignments from the repository. The wildcard logic below reads this
        /// list.
        /// </summary>
        public List<AwardAssignmentsEventWizard> ViewAwardAssignments()
        {
            return repository.ViewAwardAssignments();
        }

        /// <summary>
        /// Returns only the assignments the repository reports as judge awards.
        /// </summary>
        public List<AwardAssignmentsEventWizard> ViewJudgeAwardAssignments()
        {
            return repository.ViewJudgeAwardAssignments();
        }

        /// <summary>
        /// Sets the export flag of one award assignment, identified by event, award and series.
        /// </summary>
        public void UpdateAwardExportStatus(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, bool doExport)
        {
            repository.UpdateAwardExportStatus(RALVIDOREventId, RALVIDORAwardId, series, doExport);
        }

        /// <summary>
        /// Forwards every field to one repository call, which decides whether to update or insert.
        /// The team id may be null.
        /// </summary>
        public void UpdateInsertAwardAssignment(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, Guid? RALVIDORTeamId, string personNameFirst, string personNameLast, string script, Boolean fromJudges)
        {
            repository.UpdateInsertAwardAssignment(RALVIDOREventId, RALVIDORAwardId, series, RALVIDORTeamId, personNameFirst, personNameLast, script, fromJudges);
        }

        /// <summary>
        /// Forwards the award id to the repository.
        /// </summary>
        public void DuplicateAward(Guid RALVIDORAwardId)
        {
            repository.DuplicateAward(RALVIDORAwardId);
        }

        /// <summary>
        /// Acts only after the repository reports the playoff tournament complete. It then inserts
        /// up to three performance-based awards: winning alliance members, finalist alliance
        /// members, and the single high rookie seed. Each insert is skipped when its input list is
        /// empty or the seed is null. The first and fourth flag positions line up with those passed
        /// to GetRALVIDORAwardIdForSpecialtyAward for winners and wildcards.
        /// </summary>
        public void AttemptFillInEventCompleteResults()
        {
            try
            {
                if (repository.EventPlayoffTournamentComplete())
                {
                    var winningAllianceMembers = repository.GetWinningTeamGuids();

                    var finalistAllianceMembers = repository.GetFinalistTeamGuids();

                    var rookieSeed = repository.GetHighRookieSeed();

                    if (winningAllianceMembers.Count > 0)
                    {
                        repository.InsertTeamPerformanceBasedAward(winningAllianceMembers, true, false, false, false);
                    }

                    if (finalistAllianceMembers.Count > 0)
                    {
                        repository.InsertTeamPerformanceBasedAward(finalistAllianceMembers, false, true, false, false);
                    }

                    if (rookieSeed != null)
                    {
                        // The repository call takes a list, so the single seed id is wrapped in a
                        // one-item list.
                        List<Guid> singleSeed = new List<Guid> { rookieSeed.Value };

                        repository.InsertTeamPerformanceBasedAward(singleSeed, false, false, true, false);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts true and returns false as soon as it finds an assignment that is not public and
        /// has a team number. Assignments without a team are ignored. Example: one non-public award
        /// assigned to team 100 gives false, and an empty assignment list gives true.
        /// </summary>
        public Boolean AllAssignedAwardsExportChecked()
        {
            var awardAssignments = ViewAwardAssignments();

            Boolean isMissingChecks = true;

            foreach (var assignment in awardAssignments)
            {
                if (assignment.IsPublic == false)
                {
                    if (assignment.TeamNumber != null)
                    {
                        isMissingChecks = false;
                        break;
                    }
                }
            }

            return isMissingChecks;
        }

        public bool AllRequiredCmpQualAwardsAssigned()
        {
            return repository.AllRequiredCmpQualAwardsAssigned();
        }

        /// <summary>
        /// Each flag defaults to false. The three flags are forwarded as given.
        /// </summary>
        public List<AwardNomineeModel> TeamsPersonsAppliedForAward(Boolean chairmans = false, Boolean deanslist = false, Boolean woodieflowers = false)
        {
            return repository.TeamsPersonsAppliedForAward(chairmans, deanslist, woodieflowers);
        }

        /// <summary>
        /// Forwards the event id to the repository and returns its integer unchanged.
        /// </summary>
        public int WoodieFlowersWinningAppId(Guid RALVIDOREventId)
        {
            return repository.WoodieFlowersWinningAppId(RALVIDOREventId);
        }

        /// <summary>
        /// Returns the repository's award list unchanged.
        /// </summary>
        public List<Award> GetListAwards()
        {
            return repository.GetListAwards();
        }

        /// <summary>
        /// Recomputes wildcard assignments from scratch. It writes an empty wildcard set, returns
        /// if no positions are open, and gathers every team already qualified: merit-qualified,
        /// prequalified and holders of other qualifying awards. It then picks a team for each open
        /// position through CalculateWildcardWinners, builds an announcement script for each pick,
        /// and writes them as wildcard awards.
        /// </summary>
        public void AttemptAssignWildcards()
        {
            // ensure the table is cleared out (so no exceptions occur, no matter what)
            repository.InsertTeamPerformanceBasedAward(new List<Guid>(), false, false, false, true);

            // Positions come from the current assignments, read after the wildcard set has been
            // emptied.
            var availablePositions = ViewWildcardAvailablePositions();

            // do nothing if there are no available positions
            if (availablePositions.Count == 0)
            {
                return;
            }

            // Repeats in this list are harmless because it is used only for membership tests.
            var alreadyQualified = new List<Guid>();

            alreadyQualified.AddRange(repository.GetAllCmpMeritQualifiedTeams());

            alreadyQualified.AddRange(repository.GetAllCmpPrequalifiedTeams());

            // Both specialty award ids are required. A missing one throws before anything further
            // is written.
            var wildcardGuid = repository.GetRALVIDORAwardIdForSpecialtyAward(false, false, false, true);
            if (wildcardGuid == null)
            {
                throw new Exception("Could not determine Award ID for Wildcards!");
            }

            var winnersAwardGuid = repository.GetRALVIDORAwardIdForSpecialtyAward(true, false, false, false);
            if (winnersAwardGuid == null)
            {
                throw new Exception("Could not determine Award ID for Winners!");
            }

            // The Rookie All Star assignment is held aside instead of marking its team as
            // qualified, so CalculateWildcardWinners can offer that team a position. If several
            // such assignments exist, the last one seen is kept.
            AwardAssignmentsEventWizard rak = null;

            // Uses the same filter as ViewWildcardAvailablePositions: qualifying, team-assigned,
            // non-wildcard awards. Winner awards count only when their series is 2 or lower.
            foreach (var assignment in repository.ViewAwardAssignments())
            {
                if (assignment.CMPQualifying)
                {
                    if (assignment.RALVIDORTeamId != null)
                    {
                        if (assignment.RALVIDORAwardId != wildcardGuid)
                        {
                            // retain Rookie All Star Award, because this is kind of a "special case"
                            if (assignment.AwardName == "Rookie All Star Award")
                            {
                                rak = assignment;
                            }
                            else
                            {
                                // ignore winners from previous rounds
                                if (assignment.RALVIDORAwardId != winnersAwardGuid || assignment.Series <= 2)
                                {
                                    alreadyQualified.Add(assignment.RALVIDORTeamId.Value);
                                }
                            }
                        }
                    }
                }
            }

            // The alreadyQualified list is passed by reference and grows with each pick.
            var newAssignments = CalculateWildcardWinners(alreadyQualified, availablePositions, rak);

            // calculate messages
            var displayCounter = 0;
            // Pairs each chosen team id with its announcement text for the final insert.
            var scriptSet = new List<Tuple<Guid, String>>();
            foreach (var pair in newAssignments)
            {
                var message = "";
                var availableAward = pair.Item1;
                // Looks the team up by id so the message can use its number and short name.
                var team = systemRepository.GetTeamFromId(pair.Item2);
                displayCounter += 1;

                // Ordinal wording is used only when more than one wildcard is assigned. Example:
                // three picks read "Our first", "Our second" and "Our next".
                if (newAssignments.Count > 1)
                {
                    if (displayCounter == 1)
                    {
                        message += "Our first ";
                    }
                    else
                    {
                        if (displayCounter == 2)
                        {
                            message += "Our second ";
                        }
                        else
                        {
                            message += "Our next ";
                        }
                    }
                }
                else
                {
                    message += "Our ";
                }
                message += "Wild card";

                // Three message shapes: a position generated by a prequalified team, the automatic
                // position, or a position generated by a team's award.
                if (availableAward.IsFromPreQualTeam == true)
                {
                    message += $@" was generated because of Team {availableAward.GeneratingTeamNumber}, who is PreQualified for this year's FIRST Championship. This position ";
                }
                else if (availableAward.IsAutomatic == true)
                {
                    message += $@", the automatic wild card, ";
                }
                else
                {
                    message += $@" was generated because of Team {availableAward.GeneratingTeamNumber}, who";
                    // An award name containing WINNER in any letter case reads "were the …"; any
                    // other name reads "won the …".
                    if (availableAward.GeneratingAwardName.ToUpper().Contains("WINNER"))
                    {
                        message += " were the " + availableAward.GeneratingAwardName;
                    }
                    else
                    {
                        message += " won the " + availableAward.GeneratingAwardName;
                    }
                    // If the generating award comes from the currently active event the text says
                    // "here"; otherwise it names that event.
                    if (availableAward.GeneratingAwardEventName == systemRepository.CurrentlyActiveEventName)
                    {
                        message += " here a few moments ago. ";
                    }
                    else
                    {
                        message += " at the " + availableAward.GeneratingAwardEventName + ". ";
                    }
                    message += "This position ";
                }
                // Every branch ends with the chosen team's number and short name.
                message += $@"is presented to Team {team.TeamNumber}, {team.TeamNameShort}, who will be invited to a FIRST Championship!";

                scriptSet.Add(new Tuple<Guid, String> (pair.Item2, message));
            }    

            // Writes all scripts as wildcard awards through the tuple overload. It is the same
            // fourth flag used to clear the set at the start.
            repository.InsertTeamPerformanceBasedAward(scriptSet, false, false, false, true);
        }

        /// <summary>
        /// Fills each available position in order with the first candidate not yet qualified, in a
        /// fixed priority: winning Round2, the held-back rookie award team, winning Backup, then
        /// finalist Captain, Round1, Round2 and Backup. Each pick is added to alreadyQualified,
        /// which is the caller's list, so no team gets two positions. A position with no eligible
        /// candidate is skipped, so the result can be shorter than availableSpots. Example: two
        /// positions, winning Round2 already qualified and no rookie team, go to winning Backup and
        /// then finalist Captain.
        /// </summary>
        public List<Tuple<WildcardAvailablePositionEventWizard, Guid>> CalculateWildcardWinners(List<Guid> alreadyQualified, List<WildcardAvailablePositionEventWizard> availableSpots, AwardAssignmentsEventWizard ras)
        {
            var returnList = new List<Tuple<WildcardAvailablePositionEventWizard, Guid>>();

            var winningAlliance = repository.GetWinningAlliance();

            // FirstOrDefault takes the first participant with that role and gives null if there is
            // none, and a null candidate is passed over.
            var winnerRound2 = winningAlliance.EventParticipants.FirstOrDefault(x => x.AllianceParticipantType == AllianceParticipantType.Round2);
            var winnerBackup = winningAlliance.EventParticipants.FirstOrDefault(x => x.AllianceParticipantType == AllianceParticipantType.Backup);

            var finalistAlliance = repository.GetFinalistAlliance();

            var finalistCaptain = finalistAlliance.EventParticipants.FirstOrDefault(x => x.AllianceParticipantType == AllianceParticipantType.Captain);
            var finalistRound1 = finalistAlliance.EventParticipants.FirstOrDefault(x => x.AllianceParticipantType == AllianceParticipantType.Round1);
            var finalistRound2 = finalistAlliance.EventParticipants.FirstOrDefault(x => x.AllianceParticipantType == AllianceParticipantType.Round2);
            var finalistBackup = finalistAlliance.EventParticipants.FirstOrDefault(x => x.AllianceParticipantType == AllianceParticipantType.Backup);


            foreach (var availablePosition in availableSpots)
            {
                if (winnerRound2 != null)
                {
                    // All is a linear membership test. It is also true when the list is empty.
                    if (alreadyQualified.All(x => x != winnerRound2.RALVIDORTeamId))
                    {
                        returnList.Add(new Tuple<WildcardAvailablePositionEventWizard, Guid>(availablePosition, winnerRound2.RALVIDORTeamId));
                        alreadyQualified.Add(winnerRound2.RALVIDORTeamId);
                        continue;
                    }
                }

                // The null-conditional operator covers both a missing rookie assignment and one
                // without a team.
                if (ras?.RALVIDORTeamId != null)
                {
                    if (alreadyQualified.All(x => x != ras.RALVIDORTeamId))
                    {
                        returnList.Add(new Tuple<WildcardAvailablePositionEventWizard, Guid>(availablePosition, ras.RALVIDORTeamId.Value));
                        alreadyQualified.Add(ras.RALVIDORTeamId.Value);
                        continue;
                    }
                }

                if (winnerBackup != null)
                {
                    if (alreadyQualified.All(x => x != winnerBackup.RALVIDORTeamId))
                    {
                        returnList.Add(new Tuple<WildcardAvailablePositionEventWizard, Guid>(availablePosition, winnerBackup.RALVIDORTeamId));
                        alreadyQualified.Add(winnerBackup.RALVIDORTeamId);
                        continue;
                    }
                }

                if (finalistCaptain != null)
                {
                    if (alreadyQualified.All(x => x != finalistCaptain.RALVIDORTeamId))
                    {
                        returnList.Add(new Tuple<WildcardAvailablePositionEventWizard, Guid>(availablePosition, finalistCaptain.RALVIDORTeamId));
                        alreadyQualified.Add(finalistCaptain.RALVIDORTeamId);
                        continue;
                    }
                }

                if (finalistRound1 != null)
                {
                    if (alreadyQualified.All(x => x != finalistRound1.RALVIDORTeamId))
                    {
                        returnList.Add(new Tuple<WildcardAvailablePositionEventWizard, Guid>(availablePosition, finalistRound1.RALVIDORTeamId));
                        alreadyQualified.Add(finalistRound1.RALVIDORTeamId);
                        continue;
                    }
                }

                if (finalistRound2 != null)
                {
                    if (alreadyQualified.All(x => x != finalistRound2.RALVIDORTeamId))
                    {
                        returnList.Add(new Tuple<WildcardAvailablePositionEventWizard, Guid>(availablePosition, finalistRound2.RALVIDORTeamId));
                        alreadyQualified.Add(finalistRound2.RALVIDORTeamId);
                        continue;
                    }
                }

                if (finalistBackup != null)
                {
                    if (alreadyQualified.All(x => x != finalistBackup.RALVIDORTeamId))
                    {
                        returnList.Add(new Tuple<WildcardAvailablePositionEventWizard, Guid>(availablePosition, finalistBackup.RALVIDORTeamId));
                        alreadyQualified.Add(finalistBackup.RALVIDORTeamId);
                        continue;
                    }
                }
            }

            return returnList;
        }


        /// <summary>
        /// Lists the wildcard positions that existing qualifications open. A team holding several
        /// qualifying non-wildcard awards opens one position for each award beyond the first. A
        /// qualifying team that was already merit-qualified or prequalified opens one more. Rookie
        /// All Star and winner awards with a series above 2 are left out of the team tally.
        /// </summary>
        public List<WildcardAvailablePositionEventWizard> ViewWildcardAvailablePositions()
        {
            var availablePositions = new List<WildcardAvailablePositionEventWizard>();

            var cmpMeritQualTeams = repository.GetAllCmpMeritQualifiedTeams();

            var cmpPrequalTeams = repository.GetAllCmpPrequalifiedTeams();

            var awardAssignments = ViewAwardAssignments();

            var wildcardGuid = repository.GetRALVIDORAwardIdForSpecialtyAward(false, false, false, true);
            if (wildcardGuid == null)
            {
                throw new Exception("Could not determine Award ID for Wildcards!");
            }

            var winnersAwardGuid = repository.GetRALVIDORAwardIdForSpecialtyAward(true, false, false, false);
            if (winnersAwardGuid == null)
            {
                throw new Exception("Could not determine Award ID for Winners!");
            }

            // Holds one entry per qualifying award, so a team appears once for each award it
            // holds. The repeats are what the counting below relies on.
            var winnerList = new List<Guid>();
            foreach (var assignment in awardAssignments)
            {
                if (assignment.CMPQualifying)
                {
                    if (assignment.RALVIDORTeamId != null)
                    {
                        if (assignment.RALVIDORAwardId != wildcardGuid)
                        {
                            // NOTE: skip Rookie All Star here, because Rookie All Star needs to be handled differently
                            if (assignment.AwardName != "Rookie All Star Award")
                            {
                                // ignore winners from previous rounds
                                if (assignment.RALVIDORAwardId != winnersAwardGuid || assignment.Series <= 2)
                                {
                                    winnerList.Add(assignment.RALVIDORTeamId.Value);
                                }
                            }
                        }
                    }
                }
            }

            // without an assigned winner award, the winning captain and first selection count as winners
            if (awardAssignments.All(x => x.RALVIDORAwardId != winnersAwardGuid))
            {
                // Only the winning Captain and Round1 are added. A team already listed through
                // another award becomes a repeat here.
                foreach (var participant in repository.GetWinningTeams())
                {
                    if ((participant.AllianceParticipantType == AllianceParticipantType.Captain) ||
                        (participant.AllianceParticipantType == AllianceParticipantType.Round1))
                    {
                        winnerList.Add(participant.RALVIDORTeamId);
                    }
                }
            }

            // Example: a team listed twice has two qualifying assignments. The one with the
            // highest DisplayOrder is skipped and the other opens a position.
            foreach (var winner in winnerList.Distinct())
            {
                var winnerCount = winnerList.Where(x => x == winner).Count();
                if (winnerCount > 1)
                {
                    // gotta skip one, every further qualifying award of the same team opens a position
                    foreach (var award in awardAssignments
                                        .Where(x => x.CMPQualifying == true)
                                        .Where(x => x.RALVIDORTeamId == winner)
                                        .OrderByDescending(x => x.DisplayOrder).Skip(1).ToList())
                    {
                        availablePositions.Add(new WildcardAvailablePositionEventWizard
                        {
                            GeneratingAwardName = award.AwardName,
                            GeneratingAwardEventName = repository.GetEventNameFromRALVIDOREventId(award.RALVIDOREventId),
                            GeneratingRALVIDORTeamId = award.RALVIDORTeamId.Value,
                            GeneratingTeamNumber = award.TeamNumber.Value,
                        });
                    }
                }

                // Merit qualification is checked first, so a team in both sets opens only the
                // position from its earlier merit qualification, with that event's name filled in.
                if (cmpMeritQualTeams.Contains(winner))
                {
                    var previousQualification = repository.GetPreviousMeritCmpQualForTeam(winner);
                    previousQualification.GeneratingAwardEventName = repository.GetEventNameFromRALVIDOREventId(previousQualification.GeneratingRALVIDOREventId);
                    availablePositions.Add(previousQualification);
                }
                else if (cmpPrequalTeams.Contains(winner))
                {
                    // Prequalified teams open a position credited to the active event and flagged
                    // as prequalified.
                    availablePositions.Add(new WildcardAvailablePositionEventWizard
                    {
                        GeneratingAwardName = "PreQualified Team",
                        GeneratingAwardEventName = systemRepository.CurrentlyActiveEventName,
                        GeneratingRALVIDORTeamId = winner,
                        GeneratingTeamNumber = systemRepository.GetTeamNumber(winner).Value,
                        IsFromPreQualTeam = true
                    });
                }
            }

            return availablePositions;
        }

        /// <summary>
        /// Pairs the i-th available position with the stored wildcard assignment of series i,
        /// counting from 1, and skips positions with no matching series. Example: three positions
        /// with stored series 1 and 3 give two rows, for positions 1 and 3. More stored wildcards
        /// than positions throws.
        /// </summary>
        public List<WildcardAssignmentEventWizard> ViewWildcardAssignments()
        {
            var returnList = new List<WildcardAssignmentEventWizard>();

            var availableAwards = ViewWildcardAvailablePositions();

            var wildcardGuid = repository.GetRALVIDORAwardIdForSpecialtyAward(false, false, false, true);
            if (wildcardGuid == null)
            {
                throw new Exception("Unable to determine Id for Wildcard award");
            }

            // Keeps only team-assigned wildcard rows, ordered by series.
            var awardAssignments = repository.ViewAwardAssignments().Where(x => x.RALVIDORAwardId == wildcardGuid.Value && x.RALVIDORTeamId != null).OrderBy(x => x.Series).ToList();

            // More stored wildcards than open positions means the stored set no longer matches the
            // current positions, so it throws and asks for recalculation.
            if (awardAssignments.Count > availableAwards.Count)
            {
                throw new Exception("Wildcard count mismatch. Please re-calculate the Wildcard winning teams.");
            }

            // Incremented before use, so the first position matches series 1.
            var index = 0;
            foreach (var avail in availableAwards)
            {
                index++;
                var awardAssignment = awardAssignments.FirstOrDefault(x => x.Series == index);

                if (awardAssignment != null)
                {
                    returnList.Add(new WildcardAssignmentEventWizard
                    {
                        RALVIDORAwardId = awardAssignment.RALVIDORAwardId,
                        RALVIDOREventId = awardAssignment.RALVIDOREventId,
                        RALVIDORTeamId = awardAssignment.RALVIDORTeamId,
                        Series = awardAssignment.Series,
                        IsWildcard = true,
                        TeamNumber = awardAssignment.TeamNumber,
                        TeamName = awardAssignment.TeamName,
                        GeneratingAwardName = avail.GeneratingAwardName,
                        GeneratingEventName = avail.GeneratingAwardEventName,
                        GeneratingTeamNumber = avail.GeneratingTeamNumber,
                        IsAutomatic = avail.IsAutomatic,
                        IsFromPrequal = avail.IsFromPreQualTeam
                    });
                }
            }

            return returnList;
        }

        /// <summary>
        /// Returns the repository's answer unchanged.
        /// </summary>
        public Boolean WildcardsCalculatedIfRequired()
        {
            return repository.WildcardsCalculatedIfRequired();
        }

        /// <summary>
        /// Uniqueness is decided entirely by the repository.
        /// </summary>
        public bool IsUniqueEventCode(string eventCode)
        {
            return repository.IsUniqueEventCode(eventCode);
        }

        /// <summary>
        /// Forwards the level and the rerun flag to the repository.
        /// </summary>
        public void InsertMatchMakerNote(TournamentLevel tournamentLevel, Boolean rerun)
        {
            repository.InsertMatchMakerNote(tournamentLevel, rerun);
        }
    }
}
