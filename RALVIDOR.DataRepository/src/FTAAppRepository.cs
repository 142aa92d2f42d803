using Autofac;
using RALVIDOR.Common.Base.ApiResources;
using RALVIDOR.Common.Base.ApiResources.FTAModels;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    /// <summary>
    /// Data of the FTA app API. Every listing takes an optional modifiedSince and keeps only the
    /// rows changed since then; lastModified is the newest change among the rows returned. An
    /// empty Guid means "any".
    /// </summary>
    public class FTAAppRepository : EventBaseRepository, IFTAAppRepository
    {
        public FTAAppRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, ILifetimeScope scopeParam, ILogger<FTAAppRepository> loggerParam)
            : base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam)
        {
        }

        private static DateTime? Newest(IEnumerable<DateTime> times) => times.Any() ? times.Max() : (DateTime?)null;

        #region Lookups
        /// <summary>
        /// Without a play number, the latest play of the match; Guid.Empty when there is none.
        /// </summary>
        public Guid Api_RALVIDORMatchIdFromParam(Guid RALVIDOREventId, TournamentLevel tourneyLevel, int matchNumber, int? playNumber = null)
        {
            using (var eventContext = eventContextFactory())
            {
                return eventContext.Matches
                    .Where(m => m.ScheduleDetail.RALVIDOREventId == RALVIDOREventId && m.ScheduleDetail.TournamentLevel == tourneyLevel &&
                                m.ScheduleDetail.MatchNumber == matchNumber && (playNumber == null || m.PlayNumber == playNumber))
                    .OrderByDescending(m => m.PlayNumber).Select(m => m.RALVIDORMatchId).FirstOrDefault();
            }
        }

        public bool Api_CheckTeamIsInMatch(Guid RALVIDORMatchId, Guid RALVIDORTeamId)
        {
            using (var eventContext = eventContextFactory())
            {
                return eventContext.Matches.Where(m => m.RALVIDORMatchId == RALVIDORMatchId)
                    .Any(m => m.ScheduleDetail.Stations.Any(s => s.RALVIDORTeamId == RALVIDORTeamId));
            }
        }
        #endregion

        #region Season listings
        public SeasonEventListingsModel Api_GetEventListings(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDORSeasonId, Guid RALVIDOREventId, Guid RALVIDORTeamId, Guid RALVIDORDistrictId, bool excludeDistrict, bool? active)
        {
            using (var systemContext = systemContextFactory())
            {
                List<FIRSTEvent> events = systemContext.FIRSTEvents.Include(e => e.Tournament).Include(e => e.District).Include(e => e.ParentEvent).ThenInclude(p => p.Tournament)
                    .Where(e => e.Tournament.RALVIDORSeasonId == RALVIDORSeasonId &&
                                (RALVIDOREventId == Guid.Empty || e.RALVIDOREventId == RALVIDOREventId) &&
                                (RALVIDORTeamId == Guid.Empty || e.EventRegistrations.Any(r => r.RALVIDORTeamId == RALVIDORTeamId)) &&
                                (RALVIDORDistrictId == Guid.Empty || e.RALVIDORDistrictId == RALVIDORDistrictId) &&
                                (!excludeDistrict || e.RALVIDORDistrictId == null) &&
                                (active == null || e.IsActive == active) &&
                                (modifiedSince == null || e.ModifiedOn >= modifiedSince))
                    .OrderBy(e => e.Tournament.TournamentCode).ToList();

                lastModified = Newest(events.Select(e => e.ModifiedOn));
                return new SeasonEventListingsModel
                {
                    eventCount = events.Count,
                    events = events.Select(e => new SeasonEventModel
                    {
                        code = e.Tournament.TournamentCode,
                        divisionCode = e.ParentEvent?.Tournament?.TournamentCode,
                        name = e.EventName,
                        type = e.Tournament.TournamentType.ToString(),
                        districtCode = e.District?.DistrictCode,
                        venue = e.Venue,
                        address = e.Address,
                        city = e.City,
                        stateprov = e.StateProv,
                        country = e.Country,
                        website = e.Website,
                        webcasts = string.IsNullOrEmpty(e.Webcast) ? new List<string>() : new List<string> { e.Webcast },
                        timezone = e.Timezone,
                        dateStart = e.StartDate,
                        dateEnd = e.EndDate
                    }).ToList()
                };
            }
        }

        /// <summary>
        /// Teams by number, resultsPerPage a page; page counts from 1.
        /// </summary>
        public SeasonTeamListingsModel Api_GetTeamListings(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDORSeasonId, Guid RALVIDOREventId, Guid RALVIDORTeamId, Guid RALVIDORDistrictId, int page, int resultsPerPage)
        {
            using (var systemContext = systemContextFactory())
            {
                IQueryable<Team> query = systemContext.Teams
                    .Where(t => t.RALVIDORSeasonId == RALVIDORSeasonId &&
                                (RALVIDORTeamId == Guid.Empty || t.RALVIDORTeamId == RALVIDORTeamId) &&
                                (RALVIDOREventId == Guid.Empty || t.EventRegistrations.Any(r => r.RALVIDOREventId == RALVIDOREventId)) &&
                                (RALVIDORDistrictId == Guid.Empty || t.RALVIDORDistrictId == RALVIDORDistrictId) &&
                                (modifiedSince == null || t.ModifiedOn >= modifiedSince));
                int total = query.Count();
                List<Team> teams = query.Include(t => t.TeamDetails).Include(t => t.District).Include(t => t.HomeCMP).ThenInclude(h => h.Tournament)
                    .OrderBy(t => t.TeamNumber).Skip(Math.Max(page - 1, 0) * resultsPerPage).Take(resultsPerPage).ToList();

                lastModified = Newest(teams.Select(t => t.ModifiedOn));
                return new SeasonTeamListingsModel
                {
                    teamCountTotal = total,
                    teamCountPage = teams.Count,
                    pageCurrent = page,
                    pageTotal = (total + resultsPerPage - 1) / resultsPerPage,
                    teams = teams.Select(t => new SeasonTeamModel
                    {
                        teamNumber = t.TeamNumber,
                        nameFull = t.TeamNameLong,
                        nameShort = t.TeamNameShort,
                        schoolName = t.SchoolName,
                        city = t.City,
                        stateProv = t.StateProv,
                        country = t.Country,
                        website = t.TeamDetails.Where(d => d.DetailKey == TeamDetailTypes.WebsiteTeamURL.ToString()).Select(d => d.DetailValue).FirstOrDefault(),
                        rookieYear = t.RookieYear,
                        robotName = t.TeamDetails.Where(d => d.DetailKey == TeamDetailTypes.RobotName.ToString()).Select(d => d.DetailValue).FirstOrDefault(),
                        districtCode = t.District?.DistrictCode,
                        homeCMP = t.HomeCMP?.Tournament?.TournamentCode
                    }).ToList()
                };
            }
        }

        public SeasonDistrictListingsModel Api_GetDistrictListings(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDORSeasonId)
        {
            using (var systemContext = systemContextFactory())
            {
                List<District> districts = systemContext.Districts.Where(d => d.RALVIDORSeasonId == RALVIDORSeasonId && (modifiedSince == null || d.ModifiedOn >= modifiedSince))
                    .OrderBy(d => d.DistrictCode).ToList();

                lastModified = Newest(districts.Select(d => d.ModifiedOn));
                return new SeasonDistrictListingsModel
                {
                    districtCount = districts.Count,
                    districts = districts.Select(d => new SeasonDistrictModel { code = d.DistrictCode, name = d.DistrictName }).ToList()
                };
            }
        }
        #endregion

        #region Event status and schedule
        public ConnectionStatusInfoModel Api_GetConnectionStatusInfo(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORTeamId, WPAKeyStatusType? connectionStatus)
        {
            using (var eventContext = eventContextFactory())
            {
                Dictionary<Guid, int> teamNumbers = eventContext.ParticipantsView.Where(p => p.RALVIDOREventId == RALVIDOREventId).ToDictionary(p => p.RALVIDORTeamId, p => p.TeamNumber);
                List<EventParticipant> participants = eventContext.EventParticipants
                    .Where(p => p.RALVIDOREventId == RALVIDOREventId && (RALVIDORTeamId == Guid.Empty || p.RALVIDORTeamId == RALVIDORTeamId) &&
                                (connectionStatus == null || p.WPAKeyStatus == connectionStatus) && (modifiedSince == null || p.ModifiedOn >= modifiedSince)).ToList();

                lastModified = Newest(participants.Select(p => p.ModifiedOn));
                return new ConnectionStatusInfoModel
                {
                    teamStatuses = participants.Select(p => new ConnectionStatusInfoTeamModel
                    {
                        teamNumber = teamNumbers[p.RALVIDORTeamId],
                        WPAKeyExists = !string.IsNullOrEmpty(p.WPAKey),
                        WPAKeyStatus = p.WPAKeyStatus?.ToString()
                    }).OrderBy(x => x.teamNumber).ToList()
                };
            }
        }

        /// <summary>
        /// The teams bypassed at the start of a match, by match.
        /// </summary>
        public List<BypassStatusInfoTeamModel> Api_GetBypassStatusInfo(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORTeamId, TournamentLevel? tourneyLevel, Guid RALVIDORMatchId)
        {
            using (var eventContext = eventContextFactory())
            {
                var bypasses = eventContext.MatchStationStatuses
                    .Where(s => s.BypassedAtStart && s.Match.ScheduleDetail.RALVIDOREventId == RALVIDOREventId &&
                                (RALVIDORTeamId == Guid.Empty || s.RALVIDORTeamId == RALVIDORTeamId) &&
                                (tourneyLevel == null || s.Match.ScheduleDetail.TournamentLevel == tourneyLevel) &&
                                (RALVIDORMatchId == Guid.Empty || s.RALVIDORMatchId == RALVIDORMatchId) &&
                                (modifiedSince == null || s.Match.ModifiedOn >= modifiedSince))
                    .Select(s => new { s.RALVIDORTeamId, s.Match.ScheduleDetail.MatchNumber, s.Match.ScheduleDetail.TournamentLevel, s.Match.ModifiedOn }).ToList();
                Dictionary<Guid, int> teamNumbers = eventContext.ParticipantsView.Where(p => p.RALVIDOREventId == RALVIDOREventId).ToDictionary(p => p.RALVIDORTeamId, p => p.TeamNumber);

                lastModified = Newest(bypasses.Select(b => b.ModifiedOn));
                return bypasses.Where(b => b.RALVIDORTeamId != null).OrderBy(b => b.TournamentLevel).ThenBy(b => b.MatchNumber)
                    .Select(b => new BypassStatusInfoTeamModel { teamNumber = teamNumbers[b.RALVIDORTeamId.Value], matchNumber = b.MatchNumber, tournamentLevel = b.TournamentLevel.ToString() }).ToList();
            }
        }

        /// <summary>
        /// The scheduled matches numbered start to end (inclusive) with their teams, and the latest
        /// play of each.
        /// </summary>
        private List<Tuple<ScheduleDetail, Match, Dictionary<Guid, int>>> ScheduleWithPlays(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int start, int end)
        {
            using (var eventContext = eventContextFactory())
            {
                List<ScheduleDetail> details = eventContext.ScheduleDetails.Include(d => d.Stations).Include(d => d.Matches).ThenInclude(m => m.StationStatuses)
                    .Where(d => d.RALVIDOREventId == RALVIDOREventId && d.TournamentLevel == tourneyLevel && d.MatchNumber >= start && d.MatchNumber <= end &&
                                (RALVIDORTeamId == null || d.Stations.Any(s => s.RALVIDORTeamId == RALVIDORTeamId)))
                    .OrderBy(d => d.MatchNumber).ToList();
                Dictionary<Guid, int> teamNumbers = eventContext.ParticipantsView.Where(p => p.RALVIDOREventId == RALVIDOREventId).ToDictionary(p => p.RALVIDORTeamId, p => p.TeamNumber);

                var rows = details.Select(d => Tuple.Create(d, d.Matches.OrderByDescending(m => m.PlayNumber).FirstOrDefault(), teamNumbers))
                    .Where(r => modifiedSince == null || (r.Item2?.ModifiedOn ?? r.Item1.ModifiedOn) >= modifiedSince).ToList();
                lastModified = Newest(rows.Select(r => r.Item2 == null || r.Item2.ModifiedOn < r.Item1.ModifiedOn ? r.Item1.ModifiedOn : r.Item2.ModifiedOn));
                return rows;
            }
        }

        private static string StationName(ScheduleStation station) => station.Alliance.ToString() + (int)station.Station;

        public EventScheduleModel Api_GetSchedule(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int start, int end)
        {
            return new EventScheduleModel
            {
                schedule = ScheduleWithPlays(out lastModified, modifiedSince, RALVIDOREventId, tourneyLevel, RALVIDORTeamId, start, end).Select(r => new ScheduledMatchModel
                {
                    field = r.Item1.FieldType.ToString(),
                    description = r.Item1.Description,
                    level = r.Item1.TournamentLevel.ToString(),
                    startTime = r.Item1.StartTime,
                    matchNumber = r.Item1.MatchNumber,
                    Teams = r.Item1.Stations.OrderBy(s => s.Alliance).ThenBy(s => s.Station).Select(s => new ScheduledMatchTeamModel
                    {
                        teamNumber = s.RALVIDORTeamId == null ? (int?)null : r.Item3[s.RALVIDORTeamId.Value],
                        station = StationName(s),
                        surrogate = s.IsSurrogate
                    }).ToList()
                }).ToList()
            };
        }

        public EventScheduleHybridModel Api_GetScheduleHybrid(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int start, int end)
        {
            return new EventScheduleHybridModel
            {
                schedule = ScheduleWithPlays(out lastModified, modifiedSince, RALVIDOREventId, tourneyLevel, RALVIDORTeamId, start, end).Select(r =>
                {
                    Match play = r.Item2;
                    bool posted = play?.PostMatchTime != null;
                    return new ScheduleHybridModel
                    {
                        description = r.Item1.Description,
                        tournamentLevel = r.Item1.TournamentLevel.ToString(),
                        matchNumber = r.Item1.MatchNumber,
                        startTime = r.Item1.StartTime,
                        actualStartTime = play?.AutoStartTime,
                        postResultTime = play?.PostMatchTime,
                        scoreRedFinal = posted ? play.RedScore : (int?)null,
                        scoreRedFoul = posted ? play.RedPenalty : (int?)null,
                        scoreRedAuto = posted ? play.RedAutoScore : (int?)null,
                        scoreBlueFinal = posted ? play.BlueScore : (int?)null,
                        scoreBlueFoul = posted ? play.BluePenalty : (int?)null,
                        scoreBlueAuto = posted ? play.BlueAutoScore : (int?)null,
                        Teams = r.Item1.Stations.OrderBy(s => s.Alliance).ThenBy(s => s.Station).Select(s => new ScheduleHybridModelTeam
                        {
                            teamNumber = s.RALVIDORTeamId == null ? (int?)null : r.Item3[s.RALVIDORTeamId.Value],
                            station = StationName(s),
                            surrogate = s.IsSurrogate,
                            dq = posted ? play.StationStatuses.Where(x => x.Alliance == s.Alliance && x.Station == s.Station).Select(x => (bool?)x.Disqualified).FirstOrDefault() : null
                        }).ToList()
                    };
                }).ToList()
            };
        }
        #endregion

        #region Notes
        /// <summary>
        /// Notes may only be changed in the active event; a given note must belong to the event and
        /// type and, with a revision, still carry it.
        /// </summary>
        public EventNoteRevisionResult Api_CompareEventNoteRevision(Guid RALVIDOREventId, EventNoteTypes noteType, Guid? RALVIDORNoteId, byte[] revision)
        {
            if (RALVIDOREventId != systemRepository.CurrentlyActiveRALVIDOREventId)
            {
                return EventNoteRevisionResult.NotActiveEvent;
            }
            if (RALVIDORNoteId == null)
            {
                return EventNoteRevisionResult.Match;
            }

            using (var eventContext = eventContextFactory())
            {
                EventNote note = eventContext.EventNotes.SingleOrDefault(n => n.RALVIDOREventNoteId == RALVIDORNoteId);
                if (note == null || note.RALVIDOREventId != RALVIDOREventId || note.EventNoteType != noteType.ToString())
                {
                    return EventNoteRevisionResult.NoteEventMismatch;
                }
                if (revision != null && !revision.SequenceEqual(note.RowVersion))
                {
                    return EventNoteRevisionResult.NoteRevisionMismatch;
                }
                return EventNoteRevisionResult.Match;
            }
        }

        public void Api_RecordFTAAppUsageData(string userInfo, Guid RALVIDOREventId, string content)
        {
            Api_CreateNote(RALVIDOREventId, null, null, EventNoteTypes.FTAAppUsageData, content, null, null, userInfo);
        }

        /// <summary>
        /// The notes of one type in the event, deleted ones included so that clients learn of them.
        /// </summary>
        private List<EventNote> Notes(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, EventNoteTypes noteType, Guid RALVIDORNoteId, Func<EventNote, bool> filter)
        {
            using (var eventContext = eventContextFactory())
            {
                List<EventNote> notes = eventContext.EventNotes
                    .Where(n => n.RALVIDOREventId == RALVIDOREventId && n.EventNoteType == noteType.ToString() &&
                                (RALVIDORNoteId == Guid.Empty || n.RALVIDOREventNoteId == RALVIDORNoteId) && (modifiedSince == null || n.ModifiedOn >= modifiedSince))
                    .OrderBy(n => n.CreatedOn).ToList().Where(filter).ToList();
                lastModified = Newest(notes.Select(n => n.ModifiedOn));
                return notes;
            }
        }

        /// <summary>
        /// The match (level, number, play) and team number of each note.
        /// </summary>
        private Tuple<Dictionary<Guid, Tuple<TournamentLevel, int, int>>, Dictionary<Guid, int>> MatchesAndTeams(Guid RALVIDOREventId)
        {
            using (var eventContext = eventContextFactory())
            {
                return Tuple.Create(
                    eventContext.Matches.Where(m => m.ScheduleDetail.RALVIDOREventId == RALVIDOREventId)
                        .Select(m => new { m.RALVIDORMatchId, m.ScheduleDetail.TournamentLevel, m.ScheduleDetail.MatchNumber, m.PlayNumber }).ToList()
                        .ToDictionary(m => m.RALVIDORMatchId, m => Tuple.Create(m.TournamentLevel, m.MatchNumber, m.PlayNumber)),
                    eventContext.ParticipantsView.Where(p => p.RALVIDOREventId == RALVIDOREventId).ToDictionary(p => p.RALVIDORTeamId, p => p.TeamNumber));
            }
        }

        public List<EventNoteModel> Api_GetEventNote(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORNoteId)
        {
            return Notes(out lastModified, modifiedSince, RALVIDOREventId, EventNoteTypes.FTAEvent, RALVIDORNoteId, n => true).Select(n => new EventNoteModel
            {
                note = n.Note,
                noteId = n.RALVIDOREventNoteId,
                timeAdded = n.CreatedOn,
                timeUpdated = n.ModifiedOn,
                isDeleted = n.IsDeleted,
                whoAdded = n.CreatedBy,
                whoUpdated = n.ModifiedBy,
                recordVersion = ApiHelper.parseRowVersionToInt(n.RowVersion)
            }).ToList();
        }

        public List<MatchNoteModel> Api_GetMatchNote(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORNoteId, Guid RALVIDORMatchId, Guid RALVIDORTeamId)
        {
            var lookups = MatchesAndTeams(RALVIDOREventId);
            return Notes(out lastModified, modifiedSince, RALVIDOREventId, EventNoteTypes.FTAMatch, RALVIDORNoteId,
                         n => (RALVIDORMatchId == Guid.Empty || n.RALVIDORMatchId == RALVIDORMatchId) && (RALVIDORTeamId == Guid.Empty || n.RALVIDORTeamId == RALVIDORTeamId))
                .Select(n => new MatchNoteModel
                {
                    note = n.Note,
                    noteId = n.RALVIDOREventNoteId,
                    tournamentLevel = lookups.Item1[n.RALVIDORMatchId.Value].Item1.ToString(),
                    matchNumber = lookups.Item1[n.RALVIDORMatchId.Value].Item2,
                    playNumber = lookups.Item1[n.RALVIDORMatchId.Value].Item3,
                    teamNumber = n.RALVIDORTeamId == null ? (int?)null : lookups.Item2[n.RALVIDORTeamId.Value],
                    timeAdded = n.CreatedOn,
                    timeUpdated = n.ModifiedOn,
                    isDeleted = n.IsDeleted,
                    whoAdded = n.CreatedBy,
                    whoUpdated = n.ModifiedBy,
                    recordVersion = ApiHelper.parseRowVersionToInt(n.RowVersion)
                }).ToList();
        }

        public List<TeamIssueModel> Api_GetTeamIssues(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORNoteId, Guid RALVIDORTeamId, EventNoteIssueTypes? issueType, EventNoteResolutionTypes? resolutionStatus)
        {
            var lookups = MatchesAndTeams(RALVIDOREventId);
            return Notes(out lastModified, modifiedSince, RALVIDOREventId, EventNoteTypes.FTATeamIssue, RALVIDORNoteId,
                         n => (RALVIDORTeamId == Guid.Empty || n.RALVIDORTeamId == RALVIDORTeamId) && (issueType == null || n.IssueType == issueType.ToString()) &&
                              (resolutionStatus == null || n.ResolutionStatus == resolutionStatus.ToString()))
                .Select(n => new TeamIssueModel
                {
                    note = n.Note,
                    noteId = n.RALVIDOREventNoteId,
                    tournamentLevel = n.RALVIDORMatchId == null ? null : lookups.Item1[n.RALVIDORMatchId.Value].Item1.ToString(),
                    matchNumber = n.RALVIDORMatchId == null ? 0 : lookups.Item1[n.RALVIDORMatchId.Value].Item2,
                    playNumber = n.RALVIDORMatchId == null ? 0 : lookups.Item1[n.RALVIDORMatchId.Value].Item3,
                    teamNumber = n.RALVIDORTeamId == null ? 0 : lookups.Item2[n.RALVIDORTeamId.Value],
                    issueType = n.IssueType,
                    resolutionStatus = n.ResolutionStatus,
                    timeAdded = n.CreatedOn,
                    timeUpdated = n.ModifiedOn,
                    isDeleted = n.IsDeleted,
                    whoAdded = n.CreatedBy,
                    whoUpdated = n.ModifiedBy,
                    recordVersion = ApiHelper.parseRowVersionToInt(n.RowVersion)
                }).ToList();
        }

        public NoteCreatedUpdatedModel Api_CreateNote(Guid RALVIDOREventId, Guid? RALVIDORMatchId, Guid? RALVIDORTeamId, EventNoteTypes noteType, string note, EventNoteIssueTypes? issueType, EventNoteResolutionTypes? resolutionStatus, string author)
        {
            using (var eventContext = eventContextFactory())
            {
                var eventNote = new EventNote
                {
                    RALVIDOREventNoteId = Guid.NewGuid(),
                    RALVIDOREventId = RALVIDOREventId,
                    RALVIDORMatchId = RALVIDORMatchId,
                    RALVIDORTeamId = RALVIDORTeamId,
                    EventNoteType = noteType.ToString(),
                    Note = note,
                    IssueType = issueType?.ToString(),
                    ResolutionStatus = resolutionStatus?.ToString(),
                    CreatedOn = DateTime.UtcNow,
                    CreatedBy = author,
                    ModifiedOn = DateTime.UtcNow,
                    ModifiedBy = author
                };
                eventContext.EventNotes.Add(eventNote);
                eventContext.SaveChanges();

                return new NoteCreatedUpdatedModel { noteId = eventNote.RALVIDOREventNoteId, recordVersion = ApiHelper.parseRowVersionToInt(eventNote.RowVersion) };
            }
        }

        public NoteCreatedUpdatedModel Api_ModifyNote(Guid RALVIDORNoteId, string note, EventNoteIssueTypes? issueType, EventNoteResolutionTypes? resolutionStatus, string author)
        {
            using (var eventContext = eventContextFactory())
            {
                EventNote eventNote = eventContext.EventNotes.Single(n => n.RALVIDOREventNoteId == RALVIDORNoteId);
                eventNote.Note = note;
                eventNote.IssueType = issueType?.ToString() ?? eventNote.IssueType;
                eventNote.ResolutionStatus = resolutionStatus?.ToString() ?? eventNote.ResolutionStatus;
                eventNote.ModifiedOn = DateTime.UtcNow;
                eventNote.ModifiedBy = author;
                eventContext.SaveChanges();

                return new NoteCreatedUpdatedModel { noteId = eventNote.RALVIDOREventNoteId, recordVersion = ApiHelper.parseRowVersionToInt(eventNote.RowVersion) };
            }
        }

        /// <summary>
        /// Marks the note deleted; false when there is no such note.
        /// </summary>
        public bool Api_DeleteNote(Guid RALVIDORNoteId)
        {
            using (var eventContext = eventContextFactory())
            {
                EventNote eventNote = eventContext.EventNotes.SingleOrDefault(n => n.RALVIDOREventNoteId == RALVIDORNoteId);
                if (eventNote == null)
                {
                    return false;
                }
                eventNote.IsDeleted = true;
                eventNote.ModifiedOn = DateTime.UtcNow;
                eventContext.SaveChanges();
                return true;
            }
        }
        #endregion
    }
}
