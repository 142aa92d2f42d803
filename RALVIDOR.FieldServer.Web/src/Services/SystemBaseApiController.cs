/*
 * Serves details of the currently active event, including its level, ids, names, dates and team
 * lookups, plus one reset action. Each request is delegated to a system base data service obtained
 * from an injected factory. At construction the controller copies the field type and builds the
 * primary field URI from settings. Every action then calls the factory with those two values and
 * the current HttpRequest, and uses the returned service for one property read or method call. No
 * service instance is kept between actions.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using System;

namespace RALVIDOR.FieldServer.Web.Services
{
    /// <summary>
    /// Same versioned prefix scheme as the settings controller, ending in systembase.
    /// </summary>
    [Route("api/v{version:restApiVersionRange(1.0, 1.0)}/systembase")]
    public class SystemBaseApiController : Controller
    {
        #region "Member Variables"

        protected readonly ILogger logger; // service logging
        /// <summary>
        /// Read only in the constructor, where FieldType and PrimaryFieldConnectionString are each
        /// taken once.
        /// </summary>
        protected ISettingsDataService settingsService; // FieldServer ISettingsDataService

        // Local System Base Data Service
        Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, ISystemBaseDataService> systemBaseDataServiceFactory; // SystemBase data service
        /// <summary>
        /// Copied at construction, so a FieldType change made through the settings service is seen
        /// only by controller instances created afterwards. ASP.NET Core creates a new controller
        /// for each request by default.
        /// </summary>
        FieldTypes fieldType = default;
        Uri primaryFieldUri = default;

        #endregion

        public SystemBaseApiController(Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, ISystemBaseDataService> systemBaseDataServiceFactoryParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            ILogger<SystemBaseApiController> loggerParam)
        {
            this.logger = loggerParam;
            this.settingsService = settingsServiceParam;

            // Local System Base Data Service
            this.systemBaseDataServiceFactory = systemBaseDataServiceFactoryParam;
            this.fieldType = this.settingsService.FieldType;
            // A stored value that does not form a valid URI makes the Uri constructor throw
            // UriFormatException, so the request fails before any action runs.
            this.primaryFieldUri = new Uri(String.Format("http://{0}", this.settingsService.PrimaryFieldConnectionString));
        }

        #region SetSystemBase

        [HttpGet]
        [Route("get/get_CurrentlyActiveTournamentLevel")]
        public TournamentLevel get_CurrentlyActiveTournamentLevel() //33 - 4 bytes - Int32
        {
            // The factory is invoked inside the action rather than in the constructor because
            // Request is populated only once the controller context is set, which happens after
            // construction.
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveTournamentLevel;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveRALVIDOREventId")]
        public Guid? get_CurrentlyActiveRALVIDOREventId() //16 - 16 bytes - GUID
        {
            // A null Guid from the service reaches the client as 204 No Content under the default
            // formatters.
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveRALVIDOREventId;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEventCode")]
        public string get_CurrentlyActiveEventCode() //64 - 64 bytes - chars
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveEventCode;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEventName")]
        public string get_CurrentlyActiveEventName()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveEventName;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveSeasonGuid")]
        public Guid? get_CurrentlyActiveSeasonGuid()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveSeasonGuid;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveAllianceSelectionType")]
        public AllianceSelectionType get_CurrentlyActiveAllianceSelectionType()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveAllianceSelectionType;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveNumberOfAlliances")]
        public PlayoffSizeTypes get_CurrentlyActiveNumberOfAlliances()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveNumberOfAlliances;
            return result;
        }

        [HttpDelete]
        [Route("delete/ResetCurrentlyActiveEvent/{eventIdParam}")]
        public void ResetCurrentlyActiveEvent(Guid eventIdParam)
        {
            // The event id is bound from the route segment. This is the only action here that
            // changes state, and it returns an empty 200 when it succeeds.
            this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).ResetCurrentlyActiveEvent(eventIdParam);
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEvent")]
        public bool get_CurrentlyActiveEvent()
        {
            // Returns the service's bool value, not an event object, despite the action name.
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveEvent;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEventYear")]
        public int get_CurrentlyActiveEventYear()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveEventYear;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveNumberOfFields")]
        public int get_CurrentlyActiveNumberOfFields()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveNumberOfFields;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveTournamentType")]
        public TournamentType get_CurrentlyActiveTournamentType() //33 - 4 bytes - Int32
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveTournamentType;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEventStartDate")]
        public DateTime get_CurrentlyActiveEventStartDate() //06 - 8 bytes - UInt64
        {
            // The default JSON formatter writes the DateTime as an ISO 8601 string, with no time
            // zone conversion here; the zone text is served separately by
            // get_CurrentlyActiveEventTimeZone.
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveEventStartDate;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEventEndDate")]
        public DateTime get_CurrentlyActiveEventEndDate() //06 - 8 bytes - UInt64
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveEventEndDate;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEventTimeZone")]
        public string get_CurrentlyActiveEventTimeZone()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveEventTimeZone;
            return result;
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveDivisionRALVIDOREventId")]
        public Guid? get_CurrentlyActiveDivisionRALVIDOREventId()
        {
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).CurrentlyActiveDivisionRALVIDOREventId;
            return result;
        }

        [HttpGet]
        [Route("get/GetTeamNumber/{ralvidorTeamIdParam}")]
        public int? GetTeamNumber(Guid ralvidorTeamIdParam)
        {
            // GetTeamNumber and GetRALVIDORTeamId are reverse lookups on the same service. A null
            // result here reaches the client as 204 No Content by default.
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).GetTeamNumber(ralvidorTeamIdParam);
            return result;
        }

        [HttpGet]
        [Route("get/GetRALVIDORTeamId/{teamNumberParam}")]
        public Guid GetRALVIDORTeamId(int teamNumberParam)
        {
            // teamNumberParam binds from the route as an int, and the result is a non-nullable
            // Guid, so any not-found handling lies in the service.
            var result = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).GetRALVIDORTeamId(teamNumberParam);
            return result;
        }

        [HttpGet]
        [Route("get/GetRobotSoftwareVersions")]
        public RALVIDOR.Common.Contract.RobotSoftwareVersions GetRobotSoftwareVersions()
        {
            // The service's RobotSoftwareVersions object is returned as is, without filtering or
            // reshaping.
            var allianceStationRadio = this.systemBaseDataServiceFactory.Invoke(this.fieldType, this.primaryFieldUri, Request).GetRobotSoftwareVersions();
            return allianceStationRadio;
        }

        #endregion

    }
}
