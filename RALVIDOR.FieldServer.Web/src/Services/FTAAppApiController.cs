/*
 * Serves the HTTP API for the FTA app. It covers note create, read, update and delete for event
 * notes, match notes and team issues. It also answers read-only queries for schedules, connection
 * status, bypasses, events, teams and districts, plus index, role, event-status and sync download,
 * upload and reset requests. Each data action calls the injected factory with the inherited
 * fieldType and primaryFieldUri and the current Request, and uses the service it gets for that
 * request only. Reads pass their result through FormulateHttpGetResponse, and note writes send an
 * EventNoteChange through the messaging client after the store call returns. RALVIDORApiException
 * becomes a response with its own status code and message, and any other exception becomes a 500.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.ApiResources;
using RALVIDOR.Common.Base.ApiResources.FTAModels;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Apps;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.Configuration;
using RALVIDOR.FieldServer.Web.Sync;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Services;
using System;
using System.Linq;
using System.Net;

namespace RALVIDOR.FieldServer.Web.Services
{
    /// <summary>
    /// Every relative route below sits under this prefix, so season must be a four-digit integer of
    /// at least 2015. Actions whose route starts with ~ replace the prefix and take no season.
    /// Every action needs a caller authenticated with the FTAAppAuthToken scheme.
    /// </summary>
    [Authorize(AuthenticationSchemes = "FTAAppAuthToken")]
    [Route("api/v{version:restApiVersionRange(1.0,1.0)}/FTA/{season:int:length(4):min(2015)}")]
    public class FTAAppApiController : EventBaseApiController
    {
        /// <summary>
        /// Receives one EventNoteChange for each note create, update or delete that the data
        /// service reports as successful, sent from SendNoteChangeNotification.
        /// </summary>
        private IFTAAppHubClient messagingClient;
        /// <summary>
        /// Called in each data action with fieldType, primaryFieldUri and the current request to
        /// get that request's data service. The same factory is also handed to the base class.
        /// </summary>
        private Func<FieldTypes, Uri, HttpRequest, IFTAAppDataService> dataServiceFactory;
        /// <summary>
        /// Used only by GetCurrentEventStatus, which calls it once for each property it reads.
        /// </summary>
        private Func<FieldTypes, Uri, HttpRequest, ISystemBaseDataService> systemDataServiceFactory;
        /// <summary>
        /// Maps a sync scope to the handler that serves DownloadChanges, UploadChanges and
        /// ResetScope for that scope. The sync actions invoke it only when fieldType is Primary.
        /// </summary>
        private Func<FTAAppSyncScopes, IRequestHandler> syncRequestHandler;

        /// <summary>
        /// All dependencies come from injection. The data service factory and the settings service
        /// also go to the base class, which supplies the fieldType, primaryFieldUri and logger
        /// members used throughout this controller.
        /// </summary>
        public FTAAppApiController(IFTAAppHubClient messagingClientParam,
                                   Func<FTAAppSyncScopes, IRequestHandler> syncRequestHandlerParam,
                                   Func<FieldTypes, Uri, HttpRequest, ISystemBaseDataService> systemDataServiceFactoryParam,
                                   Func<FieldTypes, Uri, HttpRequest, IFTAAppDataService> dataServiceFactoryParam,
                                   ISettingsWithNotifyDataService systemBaseDataServiceParam,
                                   IOptions<AppSettings> appSettingsParam,
                                   ILogger<FTAAppApiController> loggerParam) : base(dataServiceFactoryParam, systemBaseDataServiceParam, appSettingsParam, loggerParam)
        {
            this.messagingClient = messagingClientParam;
            this.syncRequestHandler = syncRequestHandlerParam;
            this.dataServiceFactory = dataServiceFactoryParam;
            this.systemDataServiceFactory = systemDataServiceFactoryParam;
        }

        //NOTES-START

        private void SendNoteChangeNotification(EventNoteTypes noteType, Guid RALVIDORNoteId, ulong? recordVersion, EventNoteChangeTypes changeType)
        {
            // Starts as Unknown so the notification still goes out when the device header cannot
            // be read.
            string ralvidorDeviceIdentification = "Unknown";
            try
            {
                // Single throws when the header is absent and when it carries more than one value.
                // Only a request with exactly one RALVIDOR-DeviceIdentification value sets the
                // identity; the empty catch keeps Unknown in every other case.
                ralvidorDeviceIdentification = Request.Headers["RALVIDOR-DeviceIdentification"].Single();
            }
            catch { }

            // recordVersion is null for deletes, because the delete actions pass default(ulong?)
            // instead of a version from the store.
            var eventNoteChangeContract = new EventNoteChange()
            {
                NoteType = noteType,
                RALVIDORNoteId = RALVIDORNoteId,
                RecordVersion = recordVersion,
                Type = changeType,
                RALVIDORDeviceIdentification = ralvidorDeviceIdentification
            };
            // Callers reach this only after the data service reported success, so a failed store
            // call sends nothing. An exception thrown here propagates to the calling action's
            // catch blocks.
            messagingClient.NoteChanged(eventNoteChangeContract);
        }


        /// <summary>
        /// Records app usage for the given season and event and answers 200 with no body. Only
        /// season and eventCode are passed as arguments; the service also receives the Request
        /// through the factory.
        /// </summary>
        [HttpPost]
        [Route("{eventCode:minlength(3)}/appUsageData")]
        public IActionResult RecordFTAAppUsageData(int season, string eventCode)
        {

            // Starts null and is set on every path through the try and the catches below before it
            // is returned.
            IActionResult httpActionResult = null;

            try
            {
                dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_RecordFTAAppUsageData(season, eventCode);
                httpActionResult = Ok();
            }
            catch (RALVIDORApiException apiEx)
            {
                // A domain error keeps its own status code and message, sent as plain content.
                // This mapping repeats in every non-sync action below.
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch
            {
                // Any other exception is answered with a bare 500, so no exception details reach
                // the client.
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }
        //GET

        [Route("{eventCode:minlength(3)}/eventNotes/{noteId:guid?}")]
        [HttpGet]
        public IActionResult GetEventNotes(int season, string eventCode, Guid? noteId = null)
        {
            IActionResult httpActionResult = null;

            try
            {
                // headerServerModifiedSince is the value that later decides how an empty result is
                // answered in FormulateHttpGetResponse.
                DateTime? headerModifiedSince;
                DateTime? headerServerModifiedSince;
                ApiHelper.parseModifiedHeaders(out headerModifiedSince, out headerServerModifiedSince, Request);

                var resultHolder = new EventNotesModel();

                // noteId is passed through as a filter and is null when the route omits it. The
                // service also reports a modification time through dataLastModified, which becomes
                // the Last-Modified header.
                resultHolder.EventNotes = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetEventNote(out DateTime? dataLastModified, season, eventCode, noteId: noteId);
                // noteCount is both part of the returned model and the count that
                // FormulateHttpGetResponse tests for zero.
                resultHolder.noteCount = resultHolder.EventNotes.Count;

                // With the server-modified-since header present and no notes returned, this throws
                // NoUpdate, and the catch below turns it into that code's response. Without the
                // header, an empty list comes back with 200.
                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.noteCount, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //POST
        [HttpPost]
        [Route("{eventCode:minlength(3)}/eventNotes/{noteId:guid?}")]
        public IActionResult CreateEventNote(int season, string eventCode, Guid? noteId = null)
        {

            IActionResult httpActionResult = null;

            try
            {
                // The optional route noteId goes to the service, which returns the id and record
                // version of the stored note.
                var newNoteInfo = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_CreateNote_Event(season, eventCode, noteId);
                // The notification uses the id returned by the service, not the route value, so it
                // names the stored note even when the route gave none.
                SendNoteChangeNotification(EventNoteTypes.FTAEvent, newNoteInfo.noteId, newNoteInfo.recordVersion, EventNoteChangeTypes.Create);

                // Last-Modified is the local time of this response, not a time taken from the
                // store.
                httpActionResult = FormulateHttpResponse(newNoteInfo, DateTime.Now);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //PUT
        [HttpPut]
        [Route("{eventCode:minlength(3)}/eventNotes/{noteId:guid}")]
        public IActionResult ModifyEventNote(int season, string eventCode, Guid noteId)
        {

            IActionResult httpActionResult = null;

            try
            {
                // The route's guid constraint makes noteId required here. The service returns the
                // note's id and its record version after the change.
                var modifiedNoteInfo = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_ModifyNote_Event(season, eventCode, noteId);
                // Update notifications carry the record version returned by the service, unlike
                // deletes, which carry null.
                SendNoteChangeNotification(EventNoteTypes.FTAEvent, modifiedNoteInfo.noteId, modifiedNoteInfo.recordVersion, EventNoteChangeTypes.Update);

                httpActionResult = FormulateHttpResponse(modifiedNoteInfo, DateTime.Now);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //DELETE

        [HttpDelete]
        [Route("{eventCode:minlength(3)}/eventNotes/{noteId:guid}")]
        public IActionResult DeleteEventNote(int season, string eventCode, Guid noteId)
        {

            IActionResult httpActionResult = null;

            try
            {

                // The note type limits the delete to event notes. The same service method serves
                // match notes and team issues with their own type.
                if (dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_DeleteNote(season, eventCode, noteId, EventNoteTypes.FTAEvent))
                {
                    // Sent before the response is built. The following throw is how success is
                    // reported: NoResponseContent is caught below and becomes a ContentResult with
                    // that code's status and message.
                    SendNoteChangeNotification(EventNoteTypes.FTAEvent, noteId, default(ulong?), EventNoteChangeTypes.Delete);
                    throw new RALVIDORApiException(ResponseCodesType.NoResponseContent);
                }
                else
                {
                    // A false return becomes BadParameterFormat with the text Unable to delete
                    // note, and no notification is sent.
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "Unable to delete note");
                }


            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }



        //GET

        [Route("{eventCode:minlength(3)}/matchNotes/{noteId:guid?}/{tournamentLevel?}/{matchNumber:int:maxlength(3):min(1)?}/{playNumber:int:maxlength(2):min(1)?}/{teamNumber:int:maxlength(4):min(1)?}")]
        [HttpGet]
        public IActionResult GetMatchNotes(int season,
                                           string eventCode,
                                           Guid? noteId = null,
                                           string tournamentLevel = "",
                                           int? matchNumber = null,
                                           int? playNumber = null,
                                           int? teamNumber = null)
        {
            // Route segments are matched left to right, so a later filter such as teamNumber can
            // only be given after the segments before it. The constraints cap matchNumber at three
            // digits, playNumber at two and teamNumber at four, each at least 1.
            IActionResult httpActionResult = null;

            try
            {
                DateTime? headerModifiedSince;
                DateTime? headerServerModifiedSince;
                ApiHelper.parseModifiedHeaders(out headerModifiedSince, out headerServerModifiedSince, Request);

                var resultHolder = new MatchNotesModel();

                // Omitted filters stay null, or empty for tournamentLevel, and are passed by name
                // for the service to apply.
                resultHolder.MatchNotes = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetMatchNote(out DateTime? dataLastModified, season, eventCode, noteId: noteId, tournamentLevel: tournamentLevel, matchNumber: matchNumber, playNumber: playNumber, teamNumber: teamNumber);
                // The list length sets noteCount, which drives the empty-result check in the next
                // step.
                resultHolder.noteCount = resultHolder.MatchNotes.Count;

                // Same rule as the event notes read: zero notes plus the server-modified-since
                // header gives NoUpdate through the catch, otherwise 200 with Last-Modified.
                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.noteCount, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //POST
        [HttpPost]
        [Route("{eventCode:minlength(3)}/matchNotes/{noteId:guid?}")]
        public IActionResult CreateMatchNote(int season, string eventCode, Guid? noteId = null)
        {

            IActionResult httpActionResult = null;

            try
            {
                // Same flow as CreateEventNote, but the service stores a match note.
                var newNoteInfo = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_CreateNote_Match(season, eventCode, noteId);
                // Notifies with the FTAMatch type so receivers can tell match notes from event
                // notes and team issues.
                SendNoteChangeNotification(EventNoteTypes.FTAMatch, newNoteInfo.noteId, newNoteInfo.recordVersion, EventNoteChangeTypes.Create);

                httpActionResult = FormulateHttpResponse(newNoteInfo, DateTime.Now);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //PUT
        [HttpPut]
        [Route("{eventCode:minlength(3)}/matchNotes/{noteId:guid}")]
        public IActionResult ModifyMatchNote(int season, string eventCode, Guid noteId)
        {

            IActionResult httpActionResult = null;

            try
            {
                // Requires a route noteId and returns the changed note's id and record version for
                // the notification.
                var modifiedNoteInfo = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_ModifyNote_Match(season, eventCode, noteId);
                SendNoteChangeNotification(EventNoteTypes.FTAMatch, modifiedNoteInfo.noteId, modifiedNoteInfo.recordVersion, EventNoteChangeTypes.Update);

                httpActionResult = FormulateHttpResponse(modifiedNoteInfo, DateTime.Now);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //DELETE

        [HttpDelete]
        [Route("{eventCode:minlength(3)}/matchNotes/{noteId:guid}")]
        public IActionResult DeleteMatchNote(int season, string eventCode, Guid noteId)
        {
            IActionResult httpActionResult = null;

            try
            {

                // Returns true only when the service reports the match note as deleted. The
                // FTAMatch type keeps the delete to match notes.
                if (dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_DeleteNote(season, eventCode, noteId, EventNoteTypes.FTAMatch))
                {
                    // Sent before the NoResponseContent throw that produces the success response
                    // through the catch below.
                    SendNoteChangeNotification(EventNoteTypes.FTAMatch, noteId, default(ulong?), EventNoteChangeTypes.Delete);
                    throw new RALVIDORApiException(ResponseCodesType.NoResponseContent);
                }
                else
                {
                    // A failed delete answers BadParameterFormat with a fixed message and sends no
                    // notification.
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "Unable to delete note");
                }
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch
            {
                // Catches every other exception without binding it. The client gets the same bare
                // 500 as in the other actions.
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }




        //GET

        [Route("{eventCode:minlength(3)}/teamIssues/{noteId:guid?}/{teamNumber:int:maxlength(4):min(1)?}/{issueType?}/{resolutionStatus?}")]
        [HttpGet]
        public IActionResult GetTeamIssues(int season, string eventCode, Guid? noteId = null, int? teamNumber = null, string issueType = null, string resolutionStatus = null  )
        {
            // The route gives noteId, teamNumber, issueType and resolutionStatus in that order,
            // each optional. issueType and resolutionStatus are free strings with no route
            // constraint.
            IActionResult httpActionResult = null;

            try
            {
                // Declares the header values inline; the server-modified-since value feeds the
                // empty-result check.
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                var resultHolder = new TeamIssuesModel();
                // The filters go unchanged to the service, and dataLastModified comes back for the
                // Last-Modified header.
                resultHolder.TeamIssues = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetTeamIssues(out DateTime? dataLastModified, season, eventCode, noteId: noteId, teamNumber: teamNumber, issueType: issueType, resolutionStatus: resolutionStatus);
                // The issue count drives the NoUpdate decision in the next step.
                resultHolder.noteCount = resultHolder.TeamIssues.Count;

                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.noteCount, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //POST
        [HttpPost]
        [Route("{eventCode:minlength(3)}/teamIssues/{noteId:guid?}")]
        public IActionResult CreateTeamIssue(int season, string eventCode, Guid? noteId = null)
        {

            IActionResult httpActionResult = null;

            try
            {
                // Creates a team issue, optionally under the route noteId, and returns the stored
                // id and record version.
                var newNoteInfo = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_CreateNote_TeamIssue(season, eventCode, noteId);
                // Uses the FTATeamIssue type so the notification is told apart from event and
                // match notes.
                SendNoteChangeNotification(EventNoteTypes.FTATeamIssue, newNoteInfo.noteId, newNoteInfo.recordVersion, EventNoteChangeTypes.Create);

                httpActionResult = FormulateHttpResponse(newNoteInfo, DateTime.Now);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }



        //PUT
        [HttpPut]
        [Route("{eventCode:minlength(3)}/teamIssues/{noteId:guid}")]
        public IActionResult ModifyTeamIssue(int season, string eventCode, Guid noteId)
        {

            IActionResult httpActionResult = null;

            try
            {
                // Requires a route noteId; the returned id and record version feed the Update
                // notification.
                var modifiedNoteInfo = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_ModifyNote_TeamIssue(season, eventCode, noteId); ;
                SendNoteChangeNotification(EventNoteTypes.FTATeamIssue, modifiedNoteInfo.noteId, modifiedNoteInfo.recordVersion, EventNoteChangeTypes.Update);

                httpActionResult = FormulateHttpResponse(modifiedNoteInfo, DateTime.Now);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //DELETE

        [HttpDelete]
        [Route("{eventCode:minlength(3)}/teamIssues/{noteId:guid}")]
        public IActionResult DeleteTeamIssue(int season, string eventCode, Guid noteId)
        {

            IActionResult httpActionResult = null;

            try
            {

                // Deletes only when the stored note has the FTATeamIssue type, using the shared
                // delete method.
                if (dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_DeleteNote(season, eventCode, noteId, EventNoteTypes.FTATeamIssue))
                {
                    // Notification with null version, then success reported by the
                    // NoResponseContent throw.
                    SendNoteChangeNotification(EventNoteTypes.FTATeamIssue, noteId, default(ulong?), EventNoteChangeTypes.Delete);
                    throw new RALVIDORApiException(ResponseCodesType.NoResponseContent);
                }
                else
                {
                    // A false return gives BadParameterFormat and no notification.
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "Unable to delete note");
                }
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        //NOTES-STOP


        [Route("{eventCode:minlength(3)}/schedule/{tournamentLevel}/{teamNumber:int:maxlength(4):min(1)?}/{start:int:min(0)?}/{end:int:min(0)?}")]
        [HttpGet]
        public IActionResult GetSchedule(int season, string eventCode, string tournamentLevel, int teamNumber = 0, int start = 0, int end = 999)
        {
            // tournamentLevel is required. When the route omits them, teamNumber is 0, start is 0
            // and end is 999, so schedule/{level} alone asks the service for team 0 over the range
            // 0 to 999.
            IActionResult httpActionResult = null;

            try
            {
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                // Unlike the note reads, the service returns the whole response model.
                var resultHolder = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetSchedule(out DateTime? dataLastModified, season, eventCode, tournamentLevel, teamNumber, start, end);

                // The model's schedule list supplies the count for the empty-result check.
                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.schedule.Count, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        /// <summary>
        /// The literal hybrid segment takes routing precedence over GetSchedule's parameter in that
        /// position. A request to schedule/hybrid/... reaches this action instead of reading hybrid
        /// as a tournament level.
        /// </summary>
        [Route("{eventCode:minlength(3)}/schedule/hybrid/{tournamentLevel}/{teamNumber:int:maxlength(4):min(1)?}/{start:int:min(0)?}/{end:int:min(0)?}")]
        [HttpGet]
        public IActionResult GetScheduleHybrid(int season, string eventCode, string tournamentLevel, int teamNumber = 0, int start = 0, int end = 999)
        {
            IActionResult httpActionResult = null;

            try
            {
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                // Same defaults as GetSchedule; only the service method differs.
                var resultHolder = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetScheduleHybrid(out DateTime? dataLastModified, season, eventCode, tournamentLevel, teamNumber, start, end);

                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.schedule.Count, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        /// <summary>
        /// teamNumber becomes 0 and connectionStatus becomes empty when their segments are absent.
        /// </summary>
        [Route("{eventCode:minlength(3)}/WPA/{teamNumber:int:maxlength(4):min(1)?}/{connectionStatus?}")]
        [HttpGet]
        public IActionResult GetConnectionStatusInfo(int season, string eventCode, int teamNumber = 0, string connectionStatus = "")
        {
            IActionResult httpActionResult = null;

            try
            {
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                // The service returns the complete model; its teamStatuses list sets the count for
                // the empty-result check.
                var resultHolder = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetConnectionStatusInfo(out DateTime? dataLastModified, season, eventCode, teamNumber, connectionStatus);

                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.teamStatuses.Count, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }

        /// <summary>
        /// matchNumber here allows up to four digits, unlike the three allowed in matchNotes.
        /// Omitted filters arrive as 0 or an empty string.
        /// </summary>
        [Route("{eventCode:minlength(3)}/bypass/{teamNumber:int:maxlength(4):min(1)?}/{tournamentLevel?}/{matchNumber:int:maxlength(4):min(1)?}")]
        [HttpGet]
        public IActionResult GetBypassInfo(int season, string eventCode, int teamNumber = 0, string tournamentLevel = "", int matchNumber = 0)
        {
            IActionResult httpActionResult = null;

            try
            {
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                // The model is built here, and only its teamBypasses list is filled from the
                // service.
                var resultHolder = new BypassStatusInfoModel();

                // The bypass list length is passed as the record count in the next step.
                resultHolder.teamBypasses = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetBypassStatusInfo(out DateTime? dataLastModified, season, eventCode, teamNumber, tournamentLevel, matchNumber);

                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.teamBypasses.Count, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }
        //-------------------
        //--EVENT OVERVIEWS--
        //-------------------


        [Route("events/{eventCode:minlength(3)?}/{teamNumber:int:maxlength(4):min(1)?}/{districtCode:maxlength(3)?}/{excludeDistrict:bool?}/{active:bool?}")]
        [HttpGet]
        public IActionResult GetEventListings(int season, string eventCode = "", int teamNumber = 0, string districtCode = "", bool excludeDistrict = false, bool? active = null)
        {
            // Every filter after season is optional. active stays null unless the route gives true
            // or false, and excludeDistrict defaults to false.
            IActionResult httpActionResult = null;

            try
            {
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                // The filters go positionally to the service, which returns the complete listing
                // model.
                var resultHolder = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetEventListings(out DateTime? dataLastModified, season, eventCode, teamNumber, districtCode, excludeDistrict, active);

                // The model's eventCount field, not a list length read here, drives the
                // empty-result check.
                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.eventCount, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }



        /// <summary>
        /// page must be at least 1 and defaults to 1. The other filters default to empty or 0 as in
        /// the event listings.
        /// </summary>
        [Route("teams/{eventCode:minlength(3)?}/{teamNumber:int:maxlength(4):min(1)?}/{districtCode:maxlength(3)?}/{page:int:min(1)?}")]
        [HttpGet]
        public IActionResult GetTeamListings(int season, string eventCode = "", int teamNumber = 0, string districtCode = "", int page = 1)
        {
            IActionResult httpActionResult = null;

            try
            {
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                // The page number is passed to the service with the filters.
                var resultHolder = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetTeamListings(out DateTime? dataLastModified, season, eventCode, teamNumber, districtCode, page);

                // teamCountPage drives the empty-result check, so with the header present a zero
                // count on that page yields NoUpdate.
                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.teamCountPage, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        /// <summary>
        /// Takes only the season from the prefix. The districtCount field of the returned model
        /// drives the empty-result check.
        /// </summary>
        [Route("districts")]
        [HttpGet]
        public IActionResult GetDistrictListings(int season)
        {
            IActionResult httpActionResult = null;
            try
            {
                ApiHelper.parseModifiedHeaders(out DateTime? headerModifiedSince, out DateTime? headerServerModifiedSince, Request);

                var resultHolder = dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).Api_GetDistrictListings(out DateTime? dataLastModified, season);

                httpActionResult = FormulateHttpGetResponse(resultHolder, dataLastModified, resultHolder.districtCount, headerServerModifiedSince);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        /// <summary>
        /// The ~ replaces the controller prefix, so this index sits under the FTA path with no
        /// season. For example, a version route value of 1.0 binds as the double 1 and is written
        /// back as 1.
        /// </summary>
        [Route("~/api/v{version:restApiVersionRange(1.0,1.0)}/FTA")]
        [HttpGet]
        public IActionResult GetIndexRequest(double version)
        {

            IActionResult httpActionResult = null;
            try
            {
                // The body is fixed text plus the version, and no data service is called here.
                var apiIndex = new ApiIndexModel {
                    name = "SELVIBEX FIELD MANAGEMENT SYSTEM API - FTA ENDPOINT",
                    apiVersion = version.ToString(),
                    status = "normal"
                }
                ;

                httpActionResult = Ok(apiIndex);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch (Exception ex)
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }

        // FTA APP SPECIFIC REQUESTS


        [Route("~/api/v{version:restApiVersionRange(1.0,1.0)}/[controller]/UserRole")]
        [HttpPost]
        public IActionResult GetUserRole()
        {
            IActionResult httpActionResult = null;
            try
            {
                // Answers every authenticated POST with the Administrator role serialized as JSON;
                // nothing from the request is read.
                httpActionResult = Json(AppRoles.Administrator);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }

        /// <summary>
        /// The [controller] token is replaced with FTAAppApi, the class name without its Controller
        /// suffix, so the path ends in FTAAppApi/CurrentEventStatus.
        /// </summary>
        [Route("~/api/v{version:restApiVersionRange(1.0,1.0)}/[controller]/CurrentEventStatus")]
        [HttpPost]
        public IActionResult GetCurrentEventStatus()
        {
            IActionResult httpActionResult = null;
            try
            {
                // Reads EventActive first. Each further property below goes through a separate
                // factory call with the same arguments.
                CurrentEventStatus currentEvent = new CurrentEventStatus() { EventActive = systemDataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).CurrentlyActiveEvent };
                // When no event is active, EventCode, RALVIDOREventId and TournamentLevel keep the
                // defaults of a new CurrentEventStatus.
                if (currentEvent.EventActive)
                {
                    currentEvent.EventCode = systemDataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).CurrentlyActiveEventCode;
                    currentEvent.RALVIDOREventId = systemDataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).CurrentlyActiveRALVIDOREventId;
                    currentEvent.TournamentLevel = systemDataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).CurrentlyActiveTournamentLevel;
                }

                // Serialized as JSON with status 200 whether or not an event is active.
                httpActionResult = Json(currentEvent);
            }
            catch (RALVIDORApiException apiEx)
            {
                httpActionResult = new ContentResult
                {
                    StatusCode = apiEx.StatusCode,
                    Content = apiEx.Message
                };
            }
            catch
            {
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        [Route("~/api/v{version:restApiVersionRange(1.0,1.0)}/role")]
        [HttpPost]
        public IActionResult RecordFTAAppUsageData()
        {

            IActionResult httpActionResult = null;

             

            return httpActionResult;
        }



        #region Sync

        /// <summary>
        /// This is example for download data from Server database to FTA
        /// </summary>
        [Route("~/api/v{version:restApiVersionRange(1.0,1.0)}/[controller]/{scope}/DownloadChanges")]
        [HttpPost]
        public IActionResult ProcessDownloadChangesRequest(FTAAppSyncScopes scope)
        {
            // The active event database is checked through the data service before any sync work.
            // Without it the client gets 404 with a message and the handler is never invoked.
            IActionResult httpActionResult = null;

            try
            {
                if (!dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).CurrentlyActiveEventDbExists)
                {
                    logger.LogError("FTAAppApiController no currently active event database");
                    httpActionResult = StatusCode((int)HttpStatusCode.NotFound, "No currently active event database exists");                
                }  
                else if (fieldType == FieldTypes.Primary)
                {
                    // Only a Primary field serves sync. The scope picks the handler, which works
                    // from the full ControllerContext and returns the object sent back as the
                    // body.
                    var clientConfiguration = syncRequestHandler.Invoke(scope).ProcessDownloadRequest(ControllerContext);
                    httpActionResult = new ObjectResult(clientConfiguration);
                }
                else
                {
                    // Other field types throw here, and the catch below logs it and answers 500.
                    throw new NotImplementedException();
                }

            }
            catch (Exception exp)
            {
                // This action has no RALVIDORApiException branch, so every failure, including
                // those from the sync handler, becomes a logged 500 with no body.
                logger.LogError(exp, "FTAAppApiController ProcessDownloadRequest error");
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }

        /// <summary>
        /// This is example to upload data from FTA to Server database
        /// </summary>
        [Route("~/api/v{version:restApiVersionRange(1.0,1.0)}/[controller]/{scope}/UploadChanges")]
        [HttpPost]
        public IActionResult ProcessUploadChangesRequest(FTAAppSyncScopes scope)
        {

            IActionResult httpActionResult = null;

            try
            {
                // Same precondition as the download: no active event database means 404 before any
                // upload is read.
                if (!dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).CurrentlyActiveEventDbExists)
                {
                    logger.LogError("FTAAppApiController no currently active event database");
                    httpActionResult = StatusCode((int)HttpStatusCode.NotFound, "No currently active event database exists");
                }
                else if (fieldType == FieldTypes.Primary)
                {
                    // The handler reads the uploaded changes from the ControllerContext and
                    // returns the object sent back as the body.
                    var clientConfiguration = syncRequestHandler.Invoke(scope).ProcessUploadRequest(ControllerContext);
                    httpActionResult = new ObjectResult(clientConfiguration);
                }
                else
                {
                    // Non-primary fields throw, and the catch below answers 500.
                    throw new NotImplementedException();
                }

            }
            catch (Exception exp)
            {
                // Every failure is logged and returned as a 500 with no body.
                logger.LogError(exp, "FTAAppApiController ProcessUploadRequest error");
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError);
            }

            return httpActionResult;
        }


        /// <summary>
        /// This is example to reset scope for Server database.
        /// </summary>
        [Route("~/api/v{version:restApiVersionRange(1.0,1.0)}/[controller]/{scope}/ResetScope")]
        [HttpDelete]
        public IActionResult ResetScope(FTAAppSyncScopes scope)
        {

            IActionResult httpActionResult = null;
            try
            {
                // Only the Event and EventNote scopes need the active event database. Other scopes
                // skip this check and go straight to the field type test.
                if ((scope == FTAAppSyncScopes.Event || scope == FTAAppSyncScopes.EventNote) && 
                    !dataServiceFactory.Invoke(fieldType, primaryFieldUri, Request).CurrentlyActiveEventDbExists)
                {
                    logger.LogError("FTAAppApiController no currently active event database");
                    httpActionResult = StatusCode((int)HttpStatusCode.NotFound, "No currently active event database exists");
                }
                else if (fieldType == FieldTypes.Primary)
                {
                    try 
                    {
                        // Resets the scope through its handler and answers 200 with no body on
                        // success.
                        syncRequestHandler.Invoke(scope).ProcessRequestToResetScope();
                        httpActionResult = Ok();
                    }
                    catch (DbNotProvisionedException dbNotProvisionedException)
                    {
                        // A scope whose database was never provisioned is logged and answered with
                        // 410 Gone and the exception message. Other failures fall through to the
                        // outer catch.
                        logger.LogError(dbNotProvisionedException, "FTAAppApiController error resetting scope");
                        httpActionResult = StatusCode((int)HttpStatusCode.Gone, dbNotProvisionedException.Message);
                    }                   
                }
                else
                {
                    // Non-primary fields throw and end in the outer catch as a 500.
                    throw new NotImplementedException();
                }
             
            }
            catch (Exception exp)
            {
                logger.LogError(exp, "FTAAppApiController error resetting scope");
                // Unlike the other sync actions, this 500 carries the exception message as its
                // body.
                httpActionResult = StatusCode((int)HttpStatusCode.InternalServerError, exp.Message);
            }

            return httpActionResult;
        }

        #endregion // Sync


        #region HELPERS

        /// <summary>
        /// Decides the reply for read actions. With zero records and a server-modified-since value
        /// present, it throws NoUpdate, which the calling action's catch turns into a response;
        /// otherwise the content goes out as 200. Only the header's presence matters, and its date
        /// is never compared with dataLastModified. Example: count 0 without the header returns 200
        /// with the empty model, while count 3 always returns 200.
        /// </summary>
        private IActionResult FormulateHttpGetResponse(Object responseContent, DateTime? dataLastModified, int recordCount, DateTime? ifModifiedSince)
        {

            if (recordCount == 0 && ifModifiedSince != null)
            {
                throw new RALVIDORApiException(ResponseCodesType.NoUpdate);
            }
           
            else
            {
                return FormulateHttpResponse(responseContent, dataLastModified);
            }
        }

        /// <summary>
        /// Wraps any content in an ObjectResult with status 200 and sets Last-Modified on the live
        /// response. A null date writes no Last-Modified value.
        /// </summary>
        private IActionResult FormulateHttpResponse(Object responseContent, DateTime? dataLastModified = null)
        {

            IActionResult httpActionResult = null;

            httpActionResult = new ObjectResult(responseContent) { StatusCode = 200 };
            // Writes straight to the current response headers, so it only works during a request.
            // Reads pass the service's date, and note writes pass DateTime.Now.
            Request.HttpContext.Response.GetTypedHeaders().LastModified = dataLastModified;

            return httpActionResult;
        }

        #endregion
    }
}
