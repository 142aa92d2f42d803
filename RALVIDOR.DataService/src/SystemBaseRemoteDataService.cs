/*
 * Implements ISystemBaseDataService against a remote API instead of a local database. Each
 * supported read calls RemoteDataServiceImp<T>.get with this instance, the reflected name of the
 * member being run and, for lookups, the argument as a string, and returns that call's result
 * typed as T. The class holds no event state of its own, so resetting the active event only writes
 * a log entry. Three methods and both setters throw NotSupportedException, which leaves those
 * operations available only through the local service.
 */
using Contract_CC = RALVIDOR.Common.Contract;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Reflection;
using Contract_Models = RALVIDOR.Common.Contract.Models;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Data service class for the initial / system database enquires that are NOT specific to a given event, served by a remote API
    /// </summary>
    public class SystemBaseRemoteDataService : RemoteDataService, ISystemBaseDataService
    {
        /// <summary>
        /// Path prefix this subclass hands to RemoteDataService through the overridable API_PREFIX
        /// property.
        /// </summary>
        protected override string API_PREFIX
        {
            get => "api/v1.0/systembase";
        }

        public SystemBaseRemoteDataService(Uri proxyUriParam, ILogger<SystemBaseRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
        {
        }

        /// <summary>
        /// Nothing is cached here, because every property reads from the remote side on each
        /// access, so the new event id is ignored and only a log entry is made.
        /// </summary>
        public void ResetCurrentlyActiveEvent(Guid param)
        {
            logger.LogInformation("ResetCurrentlyActiveEvent called in remote data service - do nothing since other calls are per request");
        }

        public bool CurrentlyActiveEvent
        {
            // Inside a property getter, GetCurrentMethod returns the accessor, whose name carries
            // the get_ prefix (for example get_CurrentlyActiveEvent); renaming a member therefore
            // changes the name passed to get.
            get => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public bool CurrentlyActiveIsDistrictEvent
        {
            get => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public bool CurrentlyActiveIsSingleDayChildEvent
        {
            get => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public Guid CurrentlyActiveRALVIDOREventId
        {
            get => RemoteDataServiceImp<Guid>.get(this, MethodBase.GetCurrentMethod().Name);
            // The remote active event cannot be changed through this class; any assignment throws.
            set => throw new NotSupportedException();
        }

        public string CurrentlyActiveEventCode
        {
            get => RemoteDataServiceImp<string>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public int CurrentlyActiveEventYear
        {
            get => RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public string CurrentlyActiveEventName
        {
            get => RemoteDataServiceImp<string>.get(this, MethodBase.GetCurrentMethod().Name);
        }
        public Guid? CurrentlyActiveSeasonGuid
        {
            // Using Guid? as the type argument lets the returned value itself be null.
            get => RemoteDataServiceImp<Guid?>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public PlayoffSizeTypes CurrentlyActiveNumberOfAlliances
        {
            get => RemoteDataServiceImp<PlayoffSizeTypes>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public int CurrentlyActiveNumberOfFields
        {
            get => RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public AllianceSelectionType CurrentlyActiveAllianceSelectionType
        {
            get => RemoteDataServiceImp<AllianceSelectionType>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public TournamentType CurrentlyActiveTournamentType
        {
            get => RemoteDataServiceImp<TournamentType>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public DateTime CurrentlyActiveEventStartDate
        {
            get => RemoteDataServiceImp<DateTime>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public DateTime CurrentlyActiveEventEndDate
        {
            get => RemoteDataServiceImp<DateTime>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public string CurrentlyActiveEventTimeZone
        {
            get => RemoteDataServiceImp<string>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        public TournamentLevel CurrentlyActiveTournamentLevel
        {
            get => RemoteDataServiceImp<TournamentLevel>.get(this, MethodBase.GetCurrentMethod().Name);
            // Like the event id setter, this rejects every write.
            set => throw new NotSupportedException();
        }

        public Guid? CurrentlyActiveDivisionRALVIDOREventId
        {
            get => RemoteDataServiceImp<Guid?>.get(this, MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// No remote lookup exists for this method; any call throws.
        /// </summary>
        public int GetStartingRookieNumber(Guid RALVIDOREventId)
        {
            throw new NotSupportedException();
        }

        public int? GetTeamNumber(Guid ralvidorTeamIdParam)
        {
            // The Guid goes out in its default string form, 32 hex digits in hyphenated groups,
            // with the method name get_ free because this is a plain method.
            return RemoteDataServiceImp<int?>.get(this, MethodBase.GetCurrentMethod().Name, ralvidorTeamIdParam.ToString());
        }

        public Guid GetRALVIDORTeamId(int teamNumberParam)
        {
            // The team number goes out as plain text, for example 254 becomes "254".
            return RemoteDataServiceImp<Guid>.get(this, MethodBase.GetCurrentMethod().Name, teamNumberParam.ToString());
        }
        /// <summary>
        /// Award eligibility is not served remotely; both award lists throw.
        /// </summary>
        public List<Contract_Models.AwardEligibilityEventModel> GetAwardEligibility_AllEvents()
        {
            throw new NotSupportedException();
        }
        public List<EventRegistration> GetRegRecordsForEvent(Guid RALVIDOREventId)
        {
            // The event id is sent as a string, and the result comes back typed as the same
            // EventRegistration list the local service returns.
            return RemoteDataServiceImp<List<EventRegistration>>.get(this, MethodBase.GetCurrentMethod().Name, RALVIDOREventId.ToString());
        }

        public List<Contract_Models.AwardEligibilityAwardModel> GetAwardEligibility_AllAwards()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// This call takes no argument, so only the method name goes to get.
        /// </summary>
        public Contract_CC.RobotSoftwareVersions GetRobotSoftwareVersions()
        {
            return RemoteDataServiceImp<Contract_CC.RobotSoftwareVersions>.get(this, MethodBase.GetCurrentMethod().Name);
        }
    }
}
