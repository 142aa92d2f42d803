/*
 * Data-access contract behind the API queries, built on IEventBaseRepository. Entities are
 * identified by Guid and filters use typed enums. Read methods pair a modifiedSince input with an
 * out lastModified result. The create, modify and delete note methods take the note content and
 * author directly.
 */
using System;
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.ApiResources.FTAModels;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFTAAppRepository : IEventBaseRepository
    {
        /// <summary>
        /// Turns a tournament level, match number and optional play number within an event into
        /// that match's Guid, which other methods here, such as the bypass and match-note queries,
        /// take as input.
        /// </summary>
        Guid Api_RALVIDORMatchIdFromParam(Guid RALVIDOREventId, TournamentLevel tourneyLevel, int matchNumber, int? playNumber = null);

        /// <summary>
        /// modifiedSince is the input cutoff and lastModified is the output timestamp, both
        /// nullable.
        /// </summary>
        SeasonEventListingsModel Api_GetEventListings(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDORSeasonId, Guid RALVIDOREventId, Guid RALVIDORTeamId, Guid RALVIDORDistrictId, bool excludeDistrict, bool? active);

        /// <summary>
        /// Both page and resultsPerPage are supplied here; for example, page 2 with 25 per page
        /// selects the second block of 25 listings.
        /// </summary>
        SeasonTeamListingsModel Api_GetTeamListings(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDORSeasonId, Guid RALVIDOREventId, Guid RALVIDORTeamId, Guid RALVIDORDistrictId, int page, int resultsPerPage);
        SeasonDistrictListingsModel Api_GetDistrictListings(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDORSeasonId);

        ConnectionStatusInfoModel Api_GetConnectionStatusInfo(out DateTime? lastModified, DateTime? modifiedSince,
            Guid RALVIDOREventId, Guid RALVIDORTeamId, WPAKeyStatusType? connectionStatus);

        List<BypassStatusInfoTeamModel> Api_GetBypassStatusInfo(out DateTime? lastModified, DateTime? modifiedSince,
            Guid RALVIDOREventId, Guid RALVIDORTeamId, TournamentLevel? tourneyLevel, Guid RALVIDORMatchId);

        EventScheduleModel Api_GetSchedule(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId,
            TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int start, int end);

        EventScheduleHybridModel Api_GetScheduleHybrid(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId,
            TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int start, int end);

        /// <summary>
        /// Compares a caller's revision bytes with the stored note of the given type and returns an
        /// EventNoteRevisionResult.
        /// </summary>
        EventNoteRevisionResult Api_CompareEventNoteRevision(Guid RALVIDOREventId, EventNoteTypes noteType, Guid? RALVIDORNoteId, byte[] revision);

        /// <summary>
        /// Returns a bool telling whether the team is assigned to the given match.
        /// </summary>
        bool Api_CheckTeamIsInMatch(Guid RALVIDORMatchId, Guid RALVIDORTeamId);

        /// <summary>
        /// Usage is stored as free-form userInfo and content strings against an event Guid.
        /// </summary>
        void Api_RecordFTAAppUsageData(string userInfo, Guid RALVIDOREventId, string content);

        List<EventNoteModel> Api_GetEventNote(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORNoteId);

        List<MatchNoteModel> Api_GetMatchNote(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORNoteId, Guid RALVIDORMatchId, Guid RALVIDORTeamId);

        List<TeamIssueModel> Api_GetTeamIssues(out DateTime? lastModified, DateTime? modifiedSince, Guid RALVIDOREventId, Guid RALVIDORNoteId, Guid RALVIDORTeamId, EventNoteIssueTypes? issueType, EventNoteResolutionTypes? resolutionStatus);

        /// <summary>
        /// Match and team ids are nullable, so a note need not be tied to either; issue type and
        /// resolution status are optional as well.
        /// </summary>
        NoteCreatedUpdatedModel Api_CreateNote(Guid RALVIDOREventId, Guid? RALVIDORMatchId, Guid? RALVIDORTeamId, EventNoteTypes noteType, string note, EventNoteIssueTypes? issueType, EventNoteResolutionTypes? resolutionStatus, string author);

        /// <summary>
        /// Modification identifies the note by its id alone and does not take an event id.
        /// </summary>
        NoteCreatedUpdatedModel Api_ModifyNote(Guid RALVIDORNoteId, string note, EventNoteIssueTypes? issueType, EventNoteResolutionTypes? resolutionStatus, string author);

        /// <summary>
        /// Deletion takes only the note id, whereas the data-service form also asks for a note
        /// type.
        /// </summary>
        bool Api_DeleteNote(Guid RALVIDORNoteId);
    }
}
