/*
 * Public API-style query and note-editing contract built on IEventBaseDataService. Callers
 * identify data by season number, event code, team number and plain strings for levels and
 * statuses. Read methods return their model and report the data's last-modified time through an
 * out parameter. The repository contract later in this document offers the same queries keyed by
 * Guids and typed enums instead.
 */
using System;
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.ApiResources.FTAModels;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFTAAppDataService : IEventBaseDataService
    {
        /// <summary>
        /// lastModified is an out parameter, so every call must supply a variable for it even if
        /// the timestamp is ignored. excludeDistrict and the nullable active act as extra filters.
        /// </summary>
        SeasonEventListingsModel Api_GetEventListings(out DateTime? lastModified, int season, string eventCode, int teamNumber, string districtCode, bool excludeDistrict, bool? active);

        /// <summary>
        /// Results come back in pages selected by the page number. The repository form of this
        /// query also takes a page size.
        /// </summary>
        SeasonTeamListingsModel Api_GetTeamListings(out DateTime? lastModified, int season, string eventCode, int teamNumber, string districtCode, int page);

        SeasonDistrictListingsModel Api_GetDistrictListings(out DateTime? lastModified, int season);

        ConnectionStatusInfoModel Api_GetConnectionStatusInfo(out DateTime? lastModified, int season, string eventCode, int teamNumber, string connectionStatus);

        List<BypassStatusInfoTeamModel> Api_GetBypassStatusInfo(out DateTime? lastModified, int season, string eventCode, int teamNumber, string tournamentLevel, int matchNumber);

        /// <summary>
        /// start and end bound the range of schedule entries returned for the given tournament
        /// level and team.
        /// </summary>
        EventScheduleModel Api_GetSchedule(out DateTime? lastModified, int season, string eventCode, string tournamentLevel, int teamNumber, int start, int end);

        EventScheduleHybridModel Api_GetScheduleHybrid(out DateTime? lastModified, int season, string eventCode, string tournamentLevel, int teamNumber, int start, int end);

        /// <summary>
        /// Records usage for a season and event and returns nothing.
        /// </summary>
        void Api_RecordFTAAppUsageData(int season, string eventCode);

        List<EventNoteModel> Api_GetEventNote(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null);

        /// <summary>
        /// Every filter after eventCode is optional. tournamentLevel defaults to an empty string
        /// and the numeric filters default to null.
        /// </summary>
        List<MatchNoteModel> Api_GetMatchNote(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null, string tournamentLevel = "", int? matchNumber = null, int? playNumber = null, int? teamNumber = null);

        List<TeamIssueModel> Api_GetTeamIssues(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null, int? teamNumber = null, string issueType = null, string resolutionStatus = null);

        /// <summary>
        /// Create methods take an optional RALVIDORNoteId, while modify methods require one.
        /// </summary>
        NoteCreatedUpdatedModel Api_CreateNote_Event(int season, string eventCode, Guid? RALVIDORNoteId = null);
        /// <summary>
        /// As with the event note, the note id is optional when creating.
        /// </summary>
        NoteCreatedUpdatedModel Api_CreateNote_Match(int season, string eventCode, Guid? RALVIDORNoteId = null);
        NoteCreatedUpdatedModel Api_CreateNote_TeamIssue(int season, string eventCode, Guid? RALVIDORNoteId = null);
        /// <summary>
        /// Modify methods take a non-nullable Guid, so a note id must always be given.
        /// </summary>
        NoteCreatedUpdatedModel Api_ModifyNote_Event(int season, string eventCode, Guid RALVIDORNoteId);
        NoteCreatedUpdatedModel Api_ModifyNote_Match(int season, string eventCode, Guid RALVIDORNoteId);
        NoteCreatedUpdatedModel Api_ModifyNote_TeamIssue(int season, string eventCode, Guid RALVIDORNoteId);

        /// <summary>
        /// Deletion needs the note type alongside the id and reports the outcome as a bool.
        /// </summary>
        bool Api_DeleteNote(int season, string eventCode, Guid RALVIDORNoteId, EventNoteTypes noteType);
    }
}
