/*
 * Wraps the remote FTA API for the app: each method builds a relative path and query string and
 * hands it to the inherited get_api, post_api, put_api or delete_api helpers, and API_PREFIX
 * overrides the base value for this service. Reads return the deserialized model and pass back a
 * last-modified time through an out parameter, and several unwrap one list property of that model.
 * Create and modify calls send the current Request.Body unchanged rather than building a payload,
 * so the content comes from whatever Request holds when they are called. Delete maps the note type
 * to one of three note paths and reports success as a bool.
 */
#region

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.Extensions.Logging;

using Autofac;
using Autofac.Features.OwnedInstances;

using DM = RALVIDOR.DataModel;

using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using C = RALVIDOR.Contract;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.ApiResources.FTAModels;


using RALVIDOR.Contract.Interfaces;

#endregion

namespace RALVIDOR.DataService
{
    public class FTAAppRemoteDataService : EventBaseRemoteDataService, IFTAAppDataService
    {
        //Override the API Prefix URL for this service
        protected override string API_PREFIX { get { return "api/v1.0/FTA"; } }

        /// <summary>
        /// Only passes the proxy URI and logger to the base class; no state of its own is set.
        /// </summary>
        public FTAAppRemoteDataService(Uri proxyUriParam, ILogger<FTAAppRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam) { }

        #region App API Calls

        public SeasonEventListingsModel Api_GetEventListings(out DateTime? lastModified, int season, string eventCode, int teamNumber, string districtCode, bool excludeDistrict, bool? active)
        {
            // Null strings and null nullable values interpolate as empty text, so active null
            // produces "active=" with no value. The event argument to get_api is null here, and
            // the event code travels only in the query string.
            return get_api<SeasonEventListingsModel>(out lastModified, season, null, $"events?eventCode={eventCode}&teamNumber={teamNumber}&districtCode={districtCode}&excludeDistrict={excludeDistrict}&active={active}");
        }

        public SeasonTeamListingsModel Api_GetTeamListings(out DateTime? lastModified, int season, string eventCode, int teamNumber, string districtCode, int page)
        {
            // Same pattern as event listings, with paging left to the caller: page 2 simply
            // appends "&page=2".
            return get_api<SeasonTeamListingsModel>(out lastModified, season, null, $"teams?eventCode={eventCode}&teamNumber={teamNumber}&districtCode={districtCode}&page={page}");
        }

        public SeasonDistrictListingsModel Api_GetDistrictListings(out DateTime? lastModified, int season)
        {
            return get_api<SeasonDistrictListingsModel>(out lastModified, season, null, "districts");
        }

        public ConnectionStatusInfoModel Api_GetConnectionStatusInfo(out DateTime? lastModified, int season, string eventCode, int teamNumber, string connectionStatus)
        {
            // Unlike the listing calls, eventCode goes to get_api itself, while the team number
            // and connection status become query parameters of the WPA path.
            return get_api<ConnectionStatusInfoModel>(out lastModified, season, eventCode, $"WPA?teamNumber={teamNumber}&connectionStatus={connectionStatus}");
        }

        public List<BypassStatusInfoTeamModel> Api_GetBypassStatusInfo(out DateTime? lastModified, int season, string eventCode, int teamNumber, string tournamentLevel, int matchNumber)
        {
            // Only the teamBypasses list is returned. If get_api yields null, the ?. makes the
            // whole result null rather than throwing.
            return get_api<BypassStatusInfoModel>(out lastModified, season, eventCode, $"bypass?teamNumber={teamNumber}&tournamentLevel={tournamentLevel}&matchNumber={matchNumber}")?.teamBypasses;
        }

        public EventScheduleModel Api_GetSchedule(out DateTime? lastModified, int season, string eventCode, string tournamentLevel, int teamNumber, int start, int end)
        {
            // tournamentLevel becomes a path segment here, not a query parameter.
            return get_api<EventScheduleModel>(out lastModified, season, eventCode, $"schedule/{tournamentLevel}?teamNumber={teamNumber}&start={start}&end={end}");
        }

        public EventScheduleHybridModel Api_GetScheduleHybrid(out DateTime? lastModified, int season, string eventCode, string tournamentLevel, int teamNumber, int start, int end)
        {
            // Differs from Api_GetSchedule only by the extra "hybrid" path segment and the model
            // it reads.
            return get_api<EventScheduleHybridModel>(out lastModified, season, eventCode, $"schedule/hybrid/{tournamentLevel}?teamNumber={teamNumber}&start={start}&end={end}");
        }

        public void Api_RecordFTAAppUsageData(int season, string eventCode)
        {
            // The reply is read as object and discarded, so the caller receives nothing back.
            post_api<object>(season, eventCode, "appUsageData", Request.Body);
        }

        #endregion

        #region RalvidorNotes

        public List<EventNoteModel> Api_GetEventNote(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null)
        {
            // With noteId null the query is "noteId=" with an empty value. The EventNotes list is
            // unwrapped with the same null propagation as bypass status.
            return get_api<EventNotesModel>(out lastModified, season, eventCode, $"eventNotes?noteId={noteId}")?.EventNotes;
        }

        public List<MatchNoteModel> Api_GetMatchNote(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null, string tournamentLevel = "", int? matchNumber = null, int? playNumber = null, int? teamNumber = null)
        {
            // Every optional filter defaults to empty text in the query, so a call with only
            // season and event code still sends all five parameters with blank values.
            return get_api<MatchNotesModel>(out lastModified, season, eventCode, $"matchNotes?noteId={noteId}&tournamentLevel={tournamentLevel}&matchNumber={matchNumber}&playNumber={playNumber}&teamNumber={teamNumber}")?.MatchNotes;
        }

        public List<TeamIssueModel> Api_GetTeamIssues(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null, int? teamNumber = null, string issueType = null, string resolutionStatus = null)
        {
            return get_api<TeamIssuesModel>(out lastModified, season, eventCode, $"teamIssues?noteId={noteId}&teamNumber={teamNumber}&issueType={issueType}&resolutionStatus={resolutionStatus}")?.TeamIssues;
        }

        public NoteCreatedUpdatedModel Api_CreateNote_Event(int season, string eventCode, Guid? RALVIDORNoteId = null)
        {
            // RALVIDORNoteId is not used here. The body of the incoming request is forwarded as the
            // note content, so the id, if any, travels inside that body.
            return post_api<NoteCreatedUpdatedModel>(season, eventCode, "eventNotes", Request.Body);
        }

        /// <summary>
        /// As with event notes, the id parameter is unused and the forwarded body carries the note;
        /// only the path differs.
        /// </summary>
        public NoteCreatedUpdatedModel Api_CreateNote_Match(int season, string eventCode, Guid? RALVIDORNoteId = null)
        {
            return post_api<NoteCreatedUpdatedModel>(season, eventCode, "matchNotes", Request.Body);
        }

        public NoteCreatedUpdatedModel Api_CreateNote_TeamIssue(int season, string eventCode, Guid? RALVIDORNoteId = null)
        {
            return post_api<NoteCreatedUpdatedModel>(season, eventCode, "teamIssues", Request.Body);
        }

        public NoteCreatedUpdatedModel Api_ModifyNote_Event(int season, string eventCode, Guid RALVIDORNoteId)
        {
            // The Guid is written in its default hyphenated form as the last path segment, and the
            // body again comes from Request.Body.
            return put_api<NoteCreatedUpdatedModel>(season, eventCode, $"eventNotes/{RALVIDORNoteId}", Request.Body);
        }

        public NoteCreatedUpdatedModel Api_ModifyNote_Match(int season, string eventCode, Guid RALVIDORNoteId)
        {
            return put_api<NoteCreatedUpdatedModel>(season, eventCode, $"matchNotes/{RALVIDORNoteId}", Request.Body);
        }

        public NoteCreatedUpdatedModel Api_ModifyNote_TeamIssue(int season, string eventCode, Guid RALVIDORNoteId)
        {
            return put_api<NoteCreatedUpdatedModel>(season, eventCode, $"teamIssues/{RALVIDORNoteId}", Request.Body);
        }

        /// <summary>
        /// Returns false without sending anything when noteType is none of the three FTA types,
        /// because tmpResult then stays null.
        /// </summary>
        public Boolean Api_DeleteNote(int season, string eventCode, Guid RALVIDORNoteId, EventNoteTypes noteType)
        {
            Boolean retval = false;

            HttpResponseMessage tmpResult = null;

            switch (noteType)
            {
                case EventNoteTypes.FTAEvent:
                    //Event Note
                    tmpResult = delete_api(season, eventCode, $"eventNotes/{RALVIDORNoteId}");
                    break;
                case EventNoteTypes.FTAMatch:
                    //Match Note
                    tmpResult = delete_api(season, eventCode, $"matchNotes/{RALVIDORNoteId}");
                    break;
                case EventNoteTypes.FTATeamIssue:
                    //Team Issue
                    tmpResult = delete_api(season, eventCode, $"teamIssues/{RALVIDORNoteId}");
                    break;
            }

            // A response that arrives with a non-success status also yields false; the response
            // content is not read.
            if ((tmpResult != null) && (tmpResult.IsSuccessStatusCode))
            {
                retval = true;
            }

            return retval;
        }

        #endregion
    }
}
