/*
 * Validates requests from on-site technical staff and turns them into repository calls for one
 * RALVIDOR season and event. Each public method first reads the request's modification headers
 * through ApiHelper.parseModifiedHeaders, or for writes the JSON body and the RALVIDOR record
 * headers. It then resolves season, event, team, district and match values to Guids through the
 * private helpers, each of which throws RALVIDORApiException when the lookup returns Guid.Empty.
 * Every event lookup outside the two listing methods requires the event to be the currently active
 * one. Note reads and writes also go through Api_VerifyNoteIdAndRevision before the repository is
 * asked to read, create, change or delete a note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Autofac;
using Microsoft.Extensions.Logging;

using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel;
using RALVIDOR.DataRepository;
using RALVIDOR.Base.Converters;

using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Base.WebResources.Extensions;
using RALVIDOR.Common.Base.ApiResources;
using RALVIDOR.Common.Base.ApiResources.FTAModels;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Service behind the on-site technical staff API. Each public method turns route, query,
    /// header and body values into RALVIDOR ids, rejects missing or conflicting input with
    /// RALVIDORApiException, and then hands the ids to the repository.
    /// </summary>
    public class FTAAppLocalDataService : EventBaseLocalDataService, IFTAAppDataService
    {
        /// <summary>
        /// Holds the same instance the constructor also passes to the base class, kept here under
        /// its IFTAAppRepository type. The FTA-specific calls (match lookup, team-in-match check,
        /// note revision compare and note writes) go through it. Season, team, event and district
        /// lookups go through systemRepository instead.
        /// </summary>
        private IFTAAppRepository repository;

        #region Constructor
        /// <summary>
        /// Constructor method for the FTAAppLocalDataService.
        /// </summary>
        /// <param name="systemRepositoryParam">Instance of ISystemBaseRepository.</param>
        /// <param name="repositoryParam">Instance of IFTAAppRepository.</param>
        /// <param name="parentScopeParam">Instance of the parent ILifetimeScope.</param>
        /// <param name="loggerParam">Logger instance for the service.</param>
		public FTAAppLocalDataService(ISystemBaseRepository systemRepositoryParam, IFTAAppRepository repositoryParam, ILifetimeScope parentScopeParam, ILogger<FTAAppLocalDataService> loggerParam) :
            base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
        {
            this.repository = repositoryParam;
        }
        #endregion

        #region Helper Methods

        //Validation and helpers

        private Guid Api_RALVIDORTeamIdFromParam(int season, int teamNumber)
        {
            // ApiHelper.verifyIntValue checks the team number against 1 to 9999 before any
            // repository lookup. Most callers skip this helper when the number is zero or below,
            // because they treat that as no team filter.
            ApiHelper.verifyIntValue(teamNumber, "teamNumber", 1, 9999);
            // The lookup is keyed by both team number and season. Guid.Empty from it means no team
            // was found, which becomes a BadParameterFormat error below.
            var tempTeamId = systemRepository.GetRALVIDORTeamId(teamNumber, season);
            if (tempTeamId == Guid.Empty)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("FTA - Team number {0} was not found", teamNumber));
            }
            return tempTeamId;
        }

        /// <summary>
        /// Resolves an event code within a season, and passes restrictDivisions to the repository
        /// lookup unchanged. With mustBeCurrentlyActive set, the event must also equal
        /// systemRepository.CurrentlyActiveRALVIDOREventId. The two listing methods pass false for
        /// both flags; every other caller in this class passes true for both.
        /// </summary>
        private Guid Api_RALVIDOREventIdFromParam(int season, string eventCode, bool restrictDivisions, bool mustBeCurrentlyActive)
        {
            var tempEventId = systemRepository.GetRALVIDOREventId(eventCode, season, restrictDivisions);
            Guid? activeEventId = systemRepository.CurrentlyActiveRALVIDOREventId;

            if (tempEventId == Guid.Empty)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadEvent, String.Format("No event was found using the Season {0} and Event Code {1}", season, eventCode));
            }
            // A null active event id also fails this test. So while no event is active, every
            // caller that demands an active event gets BadEvent, even when the code itself
            // resolved to a real event.
            if (mustBeCurrentlyActive && (activeEventId is null || activeEventId.Value != tempEventId))
            {
                throw new RALVIDORApiException(ResponseCodesType.BadEvent, String.Format("FTA - Event requested {0}-{1} is not the currently active event.", season, eventCode));
            }
            return tempEventId;
        }

        private Guid Api_RALVIDORDistrictIdFromParam(string districtCode)
        {
            // District codes are looked up without a season. An unknown code is reported with the
            // BadEvent response code, the same code the event and season lookups use.
            var tempDistrictId = systemRepository.GetRALVIDORDistrictId(districtCode);
            if (tempDistrictId == Guid.Empty)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadEvent, "No district was found with District Code " + districtCode);
            }
            return tempDistrictId;
        }

        private Guid Api_RALVIDORSeasonIdFromParam(int season)
        {
            // Each listing method calls this before reading its other query values, so an unknown
            // season year is rejected before any team, event or district lookup runs.
            var tempSeasonId = systemRepository.GetRALVIDORSeasonId(season);
            if (tempSeasonId == Guid.Empty)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadEvent, String.Format("No season was found for year {0}", season));
            }
            return tempSeasonId;
        }
        /// <summary>
        /// Resolves a match inside an event that is already resolved. playNumber stays null when
        /// the caller has no play value, and it is forwarded that way.
        /// </summary>
        private Guid Api_RALVIDORMatchIdFromParam(Guid RALVIDOREventId, TournamentLevel tourneyLevel, int matchNumber, int? playNumber = null)
        {
            Guid tempMatchId = Guid.Empty;

            // Any exception from the repository lookup is replaced by BadMatch with the same
            // message as the not-found case below, so callers see one error for both and the
            // original exception is not kept. A null playNumber prints as an empty slot in that
            // message.
            try
            {
                tempMatchId = repository.Api_RALVIDORMatchIdFromParam(RALVIDOREventId, tourneyLevel, matchNumber, playNumber);
            }
            catch
            {
                throw new RALVIDORApiException(ResponseCodesType.BadMatch, String.Format("FTA - No match was found for tournament level {0} and match {1} (optional play) {2}", tourneyLevel, matchNumber, playNumber));
            }
            if (tempMatchId == Guid.Empty)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadMatch, String.Format("FTA - No match was found for tournament level {0} and match {1} (optional play) {2}", tourneyLevel, matchNumber, playNumber));
            }
            return tempMatchId;
        }

        /// <summary>
        /// Throws BadParameterFormat when the team is not part of the match. Callers use this before
        /// storing or filtering on a team and match pair.
        /// </summary>
        private void Api_CheckTeamIsInMatch(Guid RALVIDORMatchId, Guid RALVIDORTeamId)
        {
            if (!repository.Api_CheckTeamIsInMatch(RALVIDORMatchId, RALVIDORTeamId))
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("FTA - The supplied team does not appear in the supplied match."));
            }
        }

        /// <summary>
        /// Asks the repository to compare the stored note state for this event and note type with
        /// the supplied id and revision. Create paths pass neither value, GET paths with a note id
        /// pass only the id, and modify and delete paths pass both. Any result other than Match is
        /// handed to ApiHelper.throwRevisionException; Match skips that helper.
        /// </summary>
        private void Api_VerifyNoteIdAndRevision(Guid RALVIDOREventId, EventNoteTypes noteType, Guid? RALVIDORNoteId = null, byte[] revision = null)
        {
            EventNoteRevisionResult compareRevisionResult = repository.Api_CompareEventNoteRevision(RALVIDOREventId, noteType, RALVIDORNoteId, revision);
            if (compareRevisionResult != EventNoteRevisionResult.Match)
            {
                ApiHelper.throwRevisionException(compareRevisionResult);
            }
        }

        #endregion //helpers

        /// <summary>
        /// Season is mandatory. Event, team and district are optional filters, where zero or an
        /// empty string means absent; excludeDistrict and active are further switches. Lookups for
        /// each supplied value run before the conflict checks below, so an unknown code fails as a
        /// lookup error before any combination is judged.
        /// </summary>
        public SeasonEventListingsModel Api_GetEventListings(out DateTime? lastModified, int season, string eventCode, int teamNumber, string districtCode, bool excludeDistrict, bool? active)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            // Only ifModifiedSinceDate from these headers is sent to the repository with the
            // filters. The repository sets lastModified through its own out argument.
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            // Each id starts at Guid.Empty, which is the value the repository receives for any
            // filter that is not supplied.
            Guid RALVIDORSeasonId = Guid.Empty;
            Guid RALVIDORTeamId = Guid.Empty;
            Guid RALVIDOREventId = Guid.Empty;
            Guid RALVIDORDistrictId = Guid.Empty;

            RALVIDORSeasonId = Api_RALVIDORSeasonIdFromParam(season);

            if (teamNumber > 0)
            {
                RALVIDORTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber);
            }
            if (!String.IsNullOrEmpty(eventCode))
            {
                RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, false, false);
            }
            if (!String.IsNullOrEmpty(districtCode))
            {
                RALVIDORDistrictId = Api_RALVIDORDistrictIdFromParam(districtCode);
            }


            // The four checks below leave these combinations allowed: season alone, or season with
            // event, team, district, team plus district, team plus excludeDistrict, or active. For
            // example, season plus event plus team fails here, season plus district plus
            // excludeDistrict fails in the next block, and active with any filter fails in the
            // last block.
            if (RALVIDOREventId != Guid.Empty) //if they include the event code do not include any other parameters. just return that single event
            {
                if (RALVIDORTeamId != Guid.Empty || RALVIDORDistrictId != Guid.Empty || excludeDistrict)
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                }
            }
            if (RALVIDORDistrictId != Guid.Empty) //if they include the district code, do not include any other parameters except season. return that single district
            {
                if (RALVIDOREventId != Guid.Empty || excludeDistrict)
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                }
            }
            if (excludeDistrict)
            {
                if (RALVIDORDistrictId != Guid.Empty || RALVIDOREventId != Guid.Empty)
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                }
            }
            // active has three states. Null means not supplied; true or false is accepted only
            // when no event, team, district or excludeDistrict is set.
            if (active.HasValue)
            {
                if (RALVIDOREventId != Guid.Empty || RALVIDORTeamId != Guid.Empty || RALVIDORDistrictId != Guid.Empty || excludeDistrict)
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                }
            }

            // excludeDistrict and active are forwarded exactly as given, and any filter that was
            // not resolved stays Guid.Empty.
            return repository.Api_GetEventListings(out lastModified, ifModifiedSinceDate, RALVIDORSeasonId, RALVIDOREventId, RALVIDORTeamId, RALVIDORDistrictId, excludeDistrict, active);
        }

        /// <summary>
        /// Uses the same header parsing and lookup order as the event listing. The only conflict
        /// rule is that a team cannot be combined with an event or a district. An event together
        /// with a district passes through to the repository. page is forwarded unchecked along with
        /// the fixed 65.
        /// </summary>
        public SeasonTeamListingsModel Api_GetTeamListings(out DateTime? lastModified, int season, string eventCode, int teamNumber, string districtCode, int page)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            Guid RALVIDORSeasonId = Guid.Empty;
            Guid RALVIDORTeamId = Guid.Empty;
            Guid RALVIDOREventId = Guid.Empty;
            Guid RALVIDORDistrictId = Guid.Empty;

            RALVIDORSeasonId = Api_RALVIDORSeasonIdFromParam(season);

            if (teamNumber > 0)
            {
                RALVIDORTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber);
            }
            if (!String.IsNullOrEmpty(eventCode))
            {
                RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, false, false);
            }
            if (!String.IsNullOrEmpty(districtCode))
            {
                RALVIDORDistrictId = Api_RALVIDORDistrictIdFromParam(districtCode);
            }

            if (RALVIDORTeamId != Guid.Empty)
            {
                if (RALVIDOREventId != Guid.Empty || RALVIDORDistrictId != Guid.Empty)
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements."));
                }
            }
            return repository.Api_GetTeamListings(out lastModified, ifModifiedSinceDate, RALVIDORSeasonId, RALVIDOREventId, RALVIDORTeamId, RALVIDORDistrictId, page, 65);

        }

        /// <summary>
        /// Only the season is resolved here. The repository returns the district listing for it
        /// together with lastModified.
        /// </summary>
        public SeasonDistrictListingsModel Api_GetDistrictListings(out DateTime? lastModified, int season)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            Guid RALVIDORSeasonId = Guid.Empty;

            RALVIDORSeasonId = Api_RALVIDORSeasonIdFromParam(season);


            return repository.Api_GetDistrictListings(out lastModified, ifModifiedSinceDate, RALVIDORSeasonId);

        }


        /// <summary>
        /// The event must be the currently active one. A teamNumber of zero or below and an empty
        /// connectionStatus each mean no filter, and at most one of the two filters may be used.
        /// </summary>
        public ConnectionStatusInfoModel Api_GetConnectionStatusInfo(out DateTime? lastModified, int season, string eventCode, int teamNumber, string connectionStatus)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            Guid tempTeamId = Guid.Empty;
            WPAKeyStatusType? tempconnectionStatus = null;
            Guid RALVIDOREventId = Guid.Empty;

            RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            if (teamNumber > 0)
            {
                tempTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber);
            }
            if (!String.IsNullOrEmpty(connectionStatus))
            {
                try
                {
                    // Enum.Parse with ignoreCase true accepts any casing of a WPAKeyStatusType
                    // name. Any parse failure is rethrown as BadParameterFormat, and the message
                    // quotes the raw value.
                    tempconnectionStatus = (WPAKeyStatusType)Enum.Parse(typeof(WPAKeyStatusType), connectionStatus, true);
                }
                catch
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "The optional parameter `connectionStatus` was malformed. Value `" + connectionStatus + "` is not valid.");
                }
            }
            // The team and status filters exclude each other. Either one alone, or neither,
            // reaches the repository, with Guid.Empty or null left in the unused slot.
            if (tempTeamId != Guid.Empty && tempconnectionStatus != null)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
            }
            return repository.Api_GetConnectionStatusInfo(out lastModified, ifModifiedSinceDate, RALVIDOREventId, tempTeamId, tempconnectionStatus);
        }

        /// <summary>
        /// Returns bypass status for the active event, optionally filtered by team, tournament
        /// level and match. A matchNumber only counts together with a tournamentLevel. A level on
        /// its own is accepted and forwarded without a match id.
        /// </summary>
        public List<BypassStatusInfoTeamModel> Api_GetBypassStatusInfo(out DateTime? lastModified, int season, string eventCode, int teamNumber, string tournamentLevel, int matchNumber)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            Guid tempTeamId = Guid.Empty;
            Guid tempmatchId = Guid.Empty;
            TournamentLevel? tempTournamentLevel = null;
            Guid RALVIDOREventId = Guid.Empty;

            RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            if (!String.IsNullOrEmpty(tournamentLevel))
            {
                // The level is checked only when the query supplies one, and the helper's result
                // is unwrapped with .Value.
                tempTournamentLevel = ApiHelper.checkInboundTournamentLevel(tournamentLevel, true, true).Value;
            }
            // This runs before the team lookup. So matchNumber 5 with no level fails here, even if
            // the team number is also unknown. A matchNumber of zero or below counts as absent.
            if (matchNumber > 0 && tempTournamentLevel is null)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameter `matchNumber` requires a `tournamentLevel`. Please check the API requirements"));
            }

            if (teamNumber > 0)
            {
                tempTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber);
            }
            if (matchNumber > 0)
            {
                tempmatchId = Api_RALVIDORMatchIdFromParam(RALVIDOREventId, tempTournamentLevel.Value, matchNumber);
            }
            // When both a team and a match are given, the team must play in that match. For
            // example, team 100 with match 5 at the given level passes only if the repository
            // finds team 100 in match 5.
            if (tempTeamId != Guid.Empty && tempmatchId != Guid.Empty)
            {
                Api_CheckTeamIsInMatch(tempmatchId, tempTeamId);
            }
            return repository.Api_GetBypassStatusInfo(out lastModified, ifModifiedSinceDate, RALVIDOREventId, tempTeamId, tempTournamentLevel, tempmatchId);
        }

        /// <summary>
        /// Unlike in the bypass query, tournamentLevel is checked even when it is empty, and that
        /// check runs before the event lookup. A teamNumber of zero or below requests the schedule
        /// without a team. start and end are passed to the repository without checks.
        /// </summary>
        public EventScheduleModel Api_GetSchedule(out DateTime? lastModified, int season, string eventCode, string tournamentLevel, int teamNumber, int start, int end)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            EventScheduleModel returnModel = new EventScheduleModel();


            TournamentLevel TournyLevel = ApiHelper.checkInboundTournamentLevel(tournamentLevel, true, true).Value;
            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            if (teamNumber <= 0)
            {
                returnModel = repository.Api_GetSchedule(out lastModified, ifModifiedSinceDate, RALVIDOREventId, TournyLevel, null, start, end);
            }
            else
            {
                // The id is declared nullable because the repository argument is Guid?. The
                // no-team branch above passes null rather than Guid.Empty.
                Guid? tempTeamId = Guid.Empty;
                tempTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber);
                returnModel = repository.Api_GetSchedule(out lastModified, ifModifiedSinceDate, RALVIDOREventId, TournyLevel, tempTeamId, start, end);
            }
            return returnModel;
        }

        /// <summary>
        /// Follows the same validation path as Api_GetSchedule: level check, active-event lookup
        /// and optional team. It ends in the repository's hybrid schedule call and returns its
        /// EventScheduleHybridModel.
        /// </summary>
        public EventScheduleHybridModel Api_GetScheduleHybrid(out DateTime? lastModified, int season, string eventCode, string tournamentLevel, int teamNumber, int start, int end)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            EventScheduleHybridModel returnModel = new EventScheduleHybridModel();


            TournamentLevel TournyLevel = ApiHelper.checkInboundTournamentLevel(tournamentLevel, true, true).Value;
            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            if (teamNumber <= 0)
            {
                returnModel = repository.Api_GetScheduleHybrid(out lastModified, ifModifiedSinceDate, RALVIDOREventId, TournyLevel, null, start, end);
            }
            else
            {
                Guid? tempTeamId = Guid.Empty;
                tempTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber);
                returnModel = repository.Api_GetScheduleHybrid(out lastModified, ifModifiedSinceDate, RALVIDOREventId, TournyLevel, tempTeamId, start, end);
            }
            return returnModel;
        }



        /// <summary>
        /// Stores the raw request body as usage data for the active event. The body is read
        /// synchronously with .Result before any validation, and it is passed on as a string
        /// without being parsed here.
        /// </summary>
        public void Api_RecordFTAAppUsageData(int season, string eventCode)
        {
            string postBody = Request.ReadAsStringAsync().Result;
            // createdModifiedBy is built from the RALVIDOR-UsersRealName and
            // RALVIDOR-DeviceIdentification headers. Every write method in this class uses the
            // same two header names.
            string createdModifiedBy = ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);
            // Called with no note id and no revision, the same pattern the note create methods
            // use, but against the FTAAppUsageData note type.
            Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTAAppUsageData); //just to make sure

            repository.Api_RecordFTAAppUsageData(createdModifiedBy, RALVIDOREventId, postBody);

            // Success is reported by throwing NoResponseContent with an empty message, so this method
            // never returns normally. The caller must turn that exception into the response.
            throw new RALVIDORApiException(ResponseCodesType.NoResponseContent, "");
        }

        /// <summary>
        /// Returns event notes for the active event, either all of them or the single note given by
        /// noteId. A null noteId becomes Guid.Empty for the repository call.
        /// </summary>
        public List<EventNoteModel> Api_GetEventNote(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            Guid tempEventNoteId = noteId.HasValue ? noteId.Value : Guid.Empty;
            Guid tempEventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);
            // noteId is a Guid?, so a null value also compares unequal to Guid.Empty and takes the
            // first branch. That branch then passes null as the note id, the same value the second
            // branch passes. A supplied id is checked against the FTAEvent note type without a
            // revision.
            if (noteId != Guid.Empty)
            { Api_VerifyNoteIdAndRevision(tempEventId, EventNoteTypes.FTAEvent, noteId); }
            else
            { Api_VerifyNoteIdAndRevision(tempEventId, EventNoteTypes.FTAEvent); }
            lastModified = null;
            return repository.Api_GetEventNote(out lastModified, ifModifiedSinceDate, tempEventId, tempEventNoteId);
        }

        /// <summary>
        /// Reads match notes for the active event through exactly one selector: nothing (all
        /// notes), a note id, a team, or a tournament level with a match number and an optional
        /// play number. Null numbers are set to zero first, and zero means not supplied everywhere
        /// after that.
        /// </summary>
        public List<MatchNoteModel> Api_GetMatchNote(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null, string tournamentLevel = "", int? matchNumber = null, int? playNumber = null, int? teamNumber = null)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            List<MatchNoteModel> returnModel = new List<MatchNoteModel>();

            Guid tempMatchNoteId = noteId.HasValue ? noteId.Value : Guid.Empty;
            Guid tempMatchId = Guid.Empty;
            TournamentLevel? tempTournyLevel = null;
            Guid tempTeamId = Guid.Empty;

            if (matchNumber == null) { matchNumber = 0; }
            if (playNumber == null) { playNumber = 0; }
            if (teamNumber == null) { teamNumber = 0; }
            // The team lookup runs before the event lookup, so an unknown team number fails even
            // when the event code is also wrong.
            if (teamNumber > 0) { tempTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber.Value); }

            if (!String.IsNullOrEmpty(tournamentLevel))
            {
                tempTournyLevel = ApiHelper.checkInboundTournamentLevel(tournamentLevel, true, true).Value;
            }

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            // A supplied note id is checked against the FTAMatch type before the filter
            // combination is examined. So an unknown id fails even when the other filters also
            // conflict.
            if (tempMatchNoteId != Guid.Empty)
            {
                Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTAMatch, noteId);
            } //check note first

            // With no selector at all, every match note for the event is returned, with Guid.Empty
            // passed for note, match and team.
            if (tempMatchNoteId == Guid.Empty && tempTournyLevel == null && matchNumber == 0 && playNumber == 0 && teamNumber == 0)
            {
                returnModel = repository.Api_GetMatchNote(out lastModified, ifModifiedSinceDate, RALVIDOREventId, Guid.Empty, Guid.Empty, Guid.Empty); //we are getting all match notes
            }
            else
            {
                if (tempMatchNoteId != Guid.Empty) //noteId is specified
                {
                    // A note id excludes all other selectors, including a team number.
                    if (tempTournyLevel != null || matchNumber > 0 || playNumber > 0 || teamNumber > 0)
                    {
                        throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                    }
                }

                //noteId
                if (tempMatchNoteId != Guid.Empty)
                {
                    returnModel = repository.Api_GetMatchNote(out lastModified, ifModifiedSinceDate, RALVIDOREventId, tempMatchNoteId, Guid.Empty, Guid.Empty);
                }
                else
                {
                    //teamNumber
                    if (tempTeamId != Guid.Empty)
                    {
                        // A team selects that team's notes across all matches, and it cannot be
                        // combined with a level, a match number or a play number.
                        if (tempTournyLevel != null || matchNumber > 0 || playNumber > 0 || tempMatchNoteId != Guid.Empty)
                        {
                            throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                        }
                        returnModel = repository.Api_GetMatchNote(out lastModified, ifModifiedSinceDate, RALVIDOREventId, Guid.Empty, Guid.Empty, tempTeamId);
                    }
                    else
                    {
                        //matchNumber
                        if ((tempTournyLevel == null && matchNumber > 0) || (tempTournyLevel == null && playNumber > 0) || (tempTournyLevel != null && matchNumber == 0))
                        {
                            throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                        }
                        var tempPlayNumber = playNumber > 0 ? playNumber : null;
                        tempMatchId = Api_RALVIDORMatchIdFromParam(RALVIDOREventId, tempTournyLevel.Value, matchNumber.Value, tempPlayNumber);

                        // tempMatchNoteId is Guid.Empty here, so only the match id narrows the
                        // result.
                        returnModel = repository.Api_GetMatchNote(out lastModified, ifModifiedSinceDate, RALVIDOREventId, tempMatchNoteId, tempMatchId, Guid.Empty);
                    }
                }
            }

            return returnModel;
        }

        /// <summary>
        /// Returns team issue notes for the active event. They are filtered either by a note id or
        /// by any mix of team, issue type and resolution status.
        /// </summary>
        public List<TeamIssueModel> Api_GetTeamIssues(out DateTime? lastModified, int season, string eventCode, Guid? noteId = null, int? teamNumber = null, string issueType = null, string resolutionStatus = null)
        {
            DateTime? ifModifiedSinceDate = null;
            DateTime? ifModifiedSinceEventsDate = null;
            ApiHelper.parseModifiedHeaders(out ifModifiedSinceDate, out ifModifiedSinceEventsDate, Request);

            List<TeamIssueModel> returnModel = new List<TeamIssueModel>();

            Guid tempTeamIssueNoteId = noteId.HasValue ? noteId.Value : Guid.Empty;
            Guid tempTeamId = Guid.Empty;
            EventNoteIssueTypes? tempIssueType = null;
            EventNoteResolutionTypes? tempResolutionType = null;
            // Both enum strings are parsed before anything else is resolved. Any parse failure is
            // handed to ApiHelper.throwSerializationException rather than reported as
            // BadParameterFormat.
            try
            {
                if (!String.IsNullOrEmpty(issueType)) { tempIssueType = EnumConverter.ParseEnum<EventNoteIssueTypes>(issueType); }
                if (!String.IsNullOrEmpty(resolutionStatus)) { tempResolutionType = EnumConverter.ParseEnum<EventNoteResolutionTypes>(resolutionStatus); }
            }
            catch
            {
                ApiHelper.throwSerializationException();
            }


            if (teamNumber == null) { teamNumber = 0; }
            if (teamNumber > 0) { tempTeamId = Api_RALVIDORTeamIdFromParam(season, teamNumber.Value); }

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            if (tempTeamIssueNoteId != Guid.Empty)
            {
                Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTATeamIssue, noteId);
            } //check note first


            // This test compares the raw strings with null. So an empty issueType or
            // resolutionStatus is skipped by the parsing above, but still counts as supplied here
            // and conflicts with a note id.
            if (tempTeamIssueNoteId != Guid.Empty)
            {
                if (tempTeamId != Guid.Empty || issueType != null || resolutionStatus != null)
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, String.Format("The optional parameters that were specified conflicted. Please check the API requirements"));
                }
            }

            // Without a note id, the team, issue type and resolution filters are forwarded
            // together. Any filter that was not set stays Guid.Empty or null.
            returnModel = repository.Api_GetTeamIssues(out lastModified, ifModifiedSinceDate, RALVIDOREventId, tempTeamIssueNoteId, tempTeamId, tempIssueType, tempResolutionType);


            return returnModel;
        }

        /// <summary>
        /// Creates an event-level note for the active event from the noteText in the JSON body. The
        /// route must not carry a note id.
        /// </summary>
        public NoteCreatedUpdatedModel Api_CreateNote_Event(int season, string eventCode, Guid? RALVIDORNoteId = null)
        {

            if (RALVIDORNoteId is not null)
            { throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "A noteId should not be supplied when creating a new note. If you meant to update an existing note, use PUT."); }

            EventNoteCreateModifyModel tempNoteModel = new EventNoteCreateModifyModel();
            // Malformed JSON, an empty noteText and a null noteText all end in the catch. The
            // empty string throws explicitly, and a null noteText throws when .Length is read.
            try
            {

                tempNoteModel = Request.ReadAsJsonAsync<EventNoteCreateModifyModel>().Result;
                if (tempNoteModel.noteText.Length == 0)
                {
                    throw new Exception();
                }
            }
            catch
            {
                ApiHelper.throwSerializationException();
            }
            // Headers are read only after the body passes. Event activity and the note type are
            // checked after that.
            string createdModifiedBy = ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);
            // On create, the compare gets no note id and no revision, only the event and note
            // type.
            Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTAEvent);

            // Event notes carry no match, team, issue type or resolution, so those arguments are
            // null.
            return repository.Api_CreateNote(RALVIDOREventId, null, null, EventNoteTypes.FTAEvent, tempNoteModel.noteText, null, null, createdModifiedBy);
        }

        /// <summary>
        /// Changes the text of an existing event note. The caller must send the note's current
        /// revision in the RALVIDOR-RecordVersion header.
        /// </summary>
        public NoteCreatedUpdatedModel Api_ModifyNote_Event(int season, string eventCode, Guid RALVIDORNoteId)
        {
            EventNoteCreateModifyModel tempNoteModel = new EventNoteCreateModifyModel();
            ulong tmpRecordVersion = 0;
            try
            {

                tempNoteModel = Request.ReadAsJsonAsync<EventNoteCreateModifyModel>().Result;
                if (tempNoteModel.noteText.Length == 0)
                {
                    throw new Exception();
                }
                // Single() throws unless the header yields exactly one value, and that exception
                // lands in the catch. A value ulong.TryParse cannot read does not throw: it leaves
                // tmpRecordVersion at 0, which is then sent as the revision.
                ulong.TryParse(Request.Headers["RALVIDOR-RecordVersion"].Single(), out tmpRecordVersion);
            }
            catch
            {
                ApiHelper.throwSerializationException();
            }

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            // The ulong header value is converted to the byte form used in the compare. The note
            // id and this revision are then checked for the FTAEvent type before the update is
            // requested.
            byte[] byteRecordVersion = ApiHelper.parseRowVersionToByte(tmpRecordVersion);

            Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTAEvent, RALVIDORNoteId, byteRecordVersion);


            string createdModifiedBy = ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");
            // Only the text changes, so the issue type and resolution arguments are null.
            return repository.Api_ModifyNote(RALVIDORNoteId, tempNoteModel.noteText, null, null, createdModifiedBy);
        }

        /// <summary>
        /// Creates a match note, optionally tied to one team. The body must carry a non-empty
        /// noteText and a positive matchNumber; tournamentLevel is always checked and playNumber
        /// may be null.
        /// </summary>
        public NoteCreatedUpdatedModel Api_CreateNote_Match(int season, string eventCode, Guid? RALVIDORNoteId = null)
        {
            Guid? RALVIDORTeamId = null;
            Guid RALVIDORMatchId = Guid.Empty;
            TournamentLevel TournyLevel = new TournamentLevel();

            if (RALVIDORNoteId is not null)
            { throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "A noteId should not be supplied when creating a new note. If you meant to update an existing note, use PUT."); }

            MatchNoteCreateModifyModel tempNoteModel = new MatchNoteCreateModifyModel();
            try
            {

                tempNoteModel = Request.ReadAsJsonAsync<MatchNoteCreateModifyModel>().Result;
                if (tempNoteModel.noteText.Length == 0)
                {
                    throw new Exception();
                }
                if (tempNoteModel.matchNumber <= 0)
                {
                    throw new Exception();
                }
            }
            catch
            {
                ApiHelper.throwSerializationException();
            }
            string createdModifiedBy = ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            // Any team number that is not null goes to the team lookup, including zero, where the
            // range check in Api_RALVIDORTeamIdFromParam applies.
            if (tempNoteModel.teamNumber is not null) { RALVIDORTeamId = Api_RALVIDORTeamIdFromParam(season, tempNoteModel.teamNumber.Value); }
            // The level is checked after the event lookup and outside the body's try block, so its
            // errors are not turned into serialization errors.
            TournyLevel = ApiHelper.checkInboundTournamentLevel(tempNoteModel.tournamentLevel, true, true).Value;

            RALVIDORMatchId = Api_RALVIDORMatchIdFromParam(RALVIDOREventId, TournyLevel, tempNoteModel.matchNumber, tempNoteModel.playNumber);

            // Uses the same null test as the team lookup above, so RALVIDORTeamId has a value
            // whenever .Value is read here.
            if (tempNoteModel.teamNumber is not null) { Api_CheckTeamIsInMatch(RALVIDORMatchId, RALVIDORTeamId.Value); }

            Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTAMatch);

            // RALVIDORTeamId stays null for a note about the whole match.
            return repository.Api_CreateNote(RALVIDOREventId, RALVIDORMatchId, RALVIDORTeamId, EventNoteTypes.FTAMatch, tempNoteModel.noteText, null, null, createdModifiedBy);
        }

        /// <summary>
        /// Only noteText is taken from the body. Any match, level, play or team values in it are
        /// ignored, so this method cannot move a match note to another match.
        /// </summary>
        public NoteCreatedUpdatedModel Api_ModifyNote_Match(int season, string eventCode, Guid RALVIDORNoteId)
        {
            MatchNoteCreateModifyModel tempNoteModel = new MatchNoteCreateModifyModel();
            ulong tmpRecordVersion = 0;
            try
            {

                tempNoteModel = Request.ReadAsJsonAsync<MatchNoteCreateModifyModel>().Result;
                if (tempNoteModel.noteText.Length == 0)
                {
                    throw new Exception();
                }
                // Follows the same revision header rules as the event note update, including the
                // fallback to 0 for a value that cannot be parsed.
                ulong.TryParse(Request.Headers["RALVIDOR-RecordVersion"].Single(), out tmpRecordVersion);
            }
            catch
            {
                ApiHelper.throwSerializationException();
            }

            string createdModifiedBy = ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            byte[] byteRecordVersion = ApiHelper.parseRowVersionToByte(tmpRecordVersion);

            Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTAMatch, RALVIDORNoteId, byteRecordVersion);

            return repository.Api_ModifyNote(RALVIDORNoteId, tempNoteModel.noteText, null, null, createdModifiedBy);
        }

        /// <summary>
        /// Creates a team issue tied to one team in one match. Inside the try, the following all go
        /// to throwSerializationException, which here also receives the caught exception and its
        /// message: empty text, a match number of zero or below, a missing or non-positive team
        /// number, a bad tournament level, or an issue type that cannot be parsed.
        /// </summary>
        public NoteCreatedUpdatedModel Api_CreateNote_TeamIssue(int season, string eventCode, Guid? RALVIDORNoteId = null)
        {

            Guid? RALVIDORTeamId = null;
            Guid RALVIDORMatchId = Guid.Empty;
            TournamentLevel TournyLevel = new TournamentLevel();
            EventNoteIssueTypes IssueType = default(EventNoteIssueTypes);
            // Resolution starts as Open and is replaced only when the body supplies
            // resolutionStatus. IssueType has no such fallback, so it must parse.
            EventNoteResolutionTypes ResolutionType = EventNoteResolutionTypes.Open;

            if (RALVIDORNoteId is not null)
            { throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "A noteId should not be supplied when creating a new note. If you meant to update an existing note, use PUT."); }

            TeamIssueCreateModifyModel tempNoteModel = new TeamIssueCreateModifyModel();
            try
            {

                tempNoteModel = Request.ReadAsJsonAsync<TeamIssueCreateModifyModel>().Result;
                if (tempNoteModel.noteText.Length == 0)
                {
                    throw new Exception("Message must have content");
                }
                if (tempNoteModel.matchNumber <= 0)
                {
                    throw new Exception("Match number doesn't exist");
                }
                if (tempNoteModel.teamNumber is null || tempNoteModel.teamNumber <= 0)
                {
                    throw new Exception("Team number doesn't exist");
                }
                TournyLevel = ApiHelper.checkInboundTournamentLevel(tempNoteModel.tournamentLevel, true, true).Value;
                IssueType = EnumConverter.ParseEnum<EventNoteIssueTypes>(tempNoteModel.issueType);
                if (!String.IsNullOrEmpty(tempNoteModel.resolutionStatus)) { ResolutionType = EnumConverter.ParseEnum<EventNoteResolutionTypes>(tempNoteModel.resolutionStatus); }
            }
            catch (Exception e)
            {
                ApiHelper.throwSerializationException(e);
            }
            string createdModifiedBy = ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            // teamNumber was required to be non-null and positive in the try block above, before
            // .Value is read here.
            RALVIDORTeamId = Api_RALVIDORTeamIdFromParam(season, tempNoteModel.teamNumber.Value);
            RALVIDORMatchId = Api_RALVIDORMatchIdFromParam(RALVIDOREventId, TournyLevel, tempNoteModel.matchNumber, tempNoteModel.playNumber);

            // Unlike on a match note, the team is mandatory and must play in the resolved match.
            // The revision compare runs only after that.
            Api_CheckTeamIsInMatch(RALVIDORMatchId, RALVIDORTeamId.Value);
            Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTATeamIssue);
            return repository.Api_CreateNote(RALVIDOREventId, RALVIDORMatchId, RALVIDORTeamId, EventNoteTypes.FTATeamIssue, tempNoteModel.noteText, IssueType, ResolutionType, createdModifiedBy);
        }

        /// <summary>
        /// Updates a team issue's text and, optionally, its issue type and resolution. When the
        /// body leaves either of those empty, null is passed on for it.
        /// </summary>
        public NoteCreatedUpdatedModel Api_ModifyNote_TeamIssue(int season, string eventCode, Guid RALVIDORNoteId)
        {
            EventNoteIssueTypes? IssueType = null;
            EventNoteResolutionTypes? ResolutionType = null;

            TeamIssueCreateModifyModel tempNoteModel = new TeamIssueCreateModifyModel();
            ulong tmpRecordVersion = 0;
            try
            {

                tempNoteModel = Request.ReadAsJsonAsync<TeamIssueCreateModifyModel>().Result;
                if (tempNoteModel.noteText.Length == 0)
                {
                    throw new Exception();
                }
                ulong.TryParse(Request.Headers["RALVIDOR-RecordVersion"].Single(), out tmpRecordVersion);
                if (!String.IsNullOrEmpty(tempNoteModel.issueType)) { IssueType = EnumConverter.ParseEnum<EventNoteIssueTypes>(tempNoteModel.issueType); }
                if (!String.IsNullOrEmpty(tempNoteModel.resolutionStatus)) { ResolutionType = EnumConverter.ParseEnum<EventNoteResolutionTypes>(tempNoteModel.resolutionStatus); }
                // The body must not name a level, match, play or team; any of these leads to the
                // serialization error, so an issue cannot be moved to another match or team.
                // Example: noteText with matchNumber 3 is rejected, while noteText with only
                // resolutionStatus passes.
                if (!String.IsNullOrEmpty(tempNoteModel.tournamentLevel) || tempNoteModel.matchNumber > 0 || tempNoteModel.playNumber != null || tempNoteModel.teamNumber != null)
                {
                    throw new Exception();
                }
            }
            catch
            {
                ApiHelper.throwSerializationException();
            }

            string createdModifiedBy = ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");

            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            byte[] byteRecordVersion = ApiHelper.parseRowVersionToByte(tmpRecordVersion);

            Api_VerifyNoteIdAndRevision(RALVIDOREventId, EventNoteTypes.FTATeamIssue, RALVIDORNoteId, byteRecordVersion);

            return repository.Api_ModifyNote(RALVIDORNoteId, tempNoteModel.noteText, IssueType, ResolutionType, createdModifiedBy);

        }

        /// <summary>
        /// Deletes a note of the caller-given type from the active event, after checking the
        /// RALVIDOR-RecordVersion header against the stored revision. Returns the repository's
        /// result, and false when the repository reports no delete.
        /// </summary>
        public bool Api_DeleteNote(int season, string eventCode, Guid RALVIDORNoteId, EventNoteTypes noteType)
        {
            bool t = false;

            ulong tmpRecordVersion = 0;
            try
            {
                // Only the header read is inside the try. A value that is not a number still gives
                // revision 0 instead of an error.
                ulong.TryParse(Request.Headers["RALVIDOR-RecordVersion"].Single(), out tmpRecordVersion);
            }
            catch
            {
                ApiHelper.throwSerializationException();
            }


            Guid RALVIDOREventId = Api_RALVIDOREventIdFromParam(season, eventCode, true, true);

            byte[] byteRecordVersion = ApiHelper.parseRowVersionToByte(tmpRecordVersion);

            // noteType comes from the caller, so the id must belong to a note of that type in this
            // event.
            Api_VerifyNoteIdAndRevision(RALVIDOREventId, noteType, RALVIDORNoteId, byteRecordVersion);

            // The return value is discarded, so nothing from these headers reaches the delete
            // call.
            ApiHelper.parseHeadersToCreatedModifiedByString(Request, "RALVIDOR-UsersRealName", "RALVIDOR-DeviceIdentification");

            if (repository.Api_DeleteNote(RALVIDORNoteId))
            {
                t = true;
            }
            return t;
        }

    }
}
