/*
 * Wraps an injected ISystemBaseRepository behind the ISystemBaseDataService contract, with every
 * property and method forwarding straight to it and adding no logic of its own. The class keeps no
 * copy of event data: each read of a CurrentlyActive property goes back to the repository, so
 * whatever the repository holds at that moment is what callers see. Only the tournament level and
 * event id accept writes, and both write through to the repository. Disposal follows the standard
 * pattern, with Dispose and the finalizer both routing to a Dispose(bool) hook that releases
 * nothing here.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Data service class for the initial / system database enquires that are NOT specific to a given event
    /// </summary>
    public class SystemBaseLocalDataService : ISystemBaseDataService, IDisposable
    {
        /// <summary>
        /// Logger instance supplied by DI
        /// </summary>
        protected ILogger logger;

        /// <summary>
        /// Set once in the constructor and never replaced; there is no null check, so a null
        /// repository only fails when a member is first used.
        /// </summary>
        private ISystemBaseRepository repository;

        /// <summary>
        /// Constructor for the SystemBaseDataService class
        /// Takes two arguments - SystemBaseRepository - an instance of a SystemBaseRepository to give access to the underlying database and ILogger.
        /// </summary>
        /// <param name="repositoryParam">Instance of SystemBaseRepository</param>
        /// <param name="loggerParam">ILogger instance supplied by DI</param>
        public SystemBaseLocalDataService(ISystemBaseRepository repositoryParam, ILogger<SystemBaseLocalDataService> loggerParam)
        {
            repository = repositoryParam;

            logger = loggerParam;
        }

        /// <summary>
        /// Required because this class implements IDisposable
        /// </summary>
        public void Dispose()
        {
            // Passing true marks an explicit call, as opposed to the false passed from the
            // finalizer, so an override of Dispose(bool) can tell the two apart.
            Dispose(true);
            // Once explicit cleanup has run, this stops the finalizer from calling Dispose(false)
            // later for the same object.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called on deconstruction, calls Dispose(bool disposing) to clean up resouces
        /// </summary>
        ~SystemBaseLocalDataService()
        {
            // Only reached if Dispose() was never called, because Dispose() suppresses
            // finalization.
            Dispose(false);
        }

        /// <summary>
        /// Dispose of any external resources that this logic class uses
        /// </summary>
        /// <param name="disposing">Flag to indicate either explicit (true) or GC (false) call</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        public HttpRequest Request { get; set; }

        /// <summary>
        /// The CurrentlyActive properties below all read through the repository, so after this call
        /// they report whatever event the repository now treats as active.
        /// </summary>
        public void ResetCurrentlyActiveEvent(Guid newRALVIDOREventIdParam)
        {
            repository.ResetCurrentlyActiveEvent(newRALVIDOREventIdParam);
        }

        public bool CurrentlyActiveEvent
        {
            get => repository.CurrentlyActiveEvent;
        }

        public bool CurrentlyActiveIsSingleDayChildEvent
        {
            get => repository.CurrentlyActiveIsSingleDayChildEvent;
        }

        public bool CurrentlyActiveIsDistrictEvent
        {
            get => repository.CurrentlyActiveIsDistrictEvent;
        }

        public TournamentLevel CurrentlyActiveTournamentLevel
        {
            get => repository.CurrentlyActiveTournamentLevel;
            // One of only two writable CurrentlyActive properties; the value goes straight into
            // the repository, and nothing is stored on this class.
            set => repository.CurrentlyActiveTournamentLevel = value;
        }

        public string CurrentlyActiveEventCode
        {
            get => repository.CurrentlyActiveEventCode;
        }

        public string CurrentlyActiveEventName
        {
            get => repository.CurrentlyActiveEventName;
        }

        public Guid? CurrentlyActiveSeasonGuid
        {
            get => repository.CurrentlyActiveSeasonGuid;
        }

        public int CurrentlyActiveEventYear
        {
            get => repository.CurrentlyActiveEventYear;
        }

        public AllianceSelectionType CurrentlyActiveAllianceSelectionType
        {
            get => repository.CurrentlyActiveAllianceSelectionType;
        }

        public PlayoffSizeTypes CurrentlyActiveNumberOfAlliances
        {
            get => repository.CurrentlyActiveNumberOfAlliances;
        }

        public Guid CurrentlyActiveRALVIDOREventId
        {
            get => repository.CurrentlyActiveRALVIDOREventId;
            // Writes directly into the repository's active event id without going through
            // ResetCurrentlyActiveEvent.
            set => repository.CurrentlyActiveRALVIDOREventId = value;
        }

        public Guid? CurrentlyActiveDivisionRALVIDOREventId
        {
            get => repository.CurrentlyActiveDivisionRALVIDOREventId;
        }

        public int CurrentlyActiveNumberOfFields
        {
            get => repository.CurrentlyActiveNumberOfFields;
        }

        public TournamentType CurrentlyActiveTournamentType
        {
            get => repository.CurrentlyActiveTournamentType;
        }

        public DateTime CurrentlyActiveEventStartDate
        {
            get => repository.CurrentlyActiveEventStartDate;
        }

        public DateTime CurrentlyActiveEventEndDate
        {
            get => repository.CurrentlyActiveEventEndDate;
        }

        public string CurrentlyActiveEventTimeZone
        {
            get => repository.CurrentlyActiveEventTimeZone;
        }

        /// <summary>
        /// The remote implementation throws NotSupportedException here, so this lookup only works
        /// through the local repository.
        /// </summary>
        public int GetStartingRookieNumber(Guid RALVIDOREventId)
        {
            return repository.GetStartingRookieNumber(RALVIDOREventId);
        }

        public int? GetTeamNumber(Guid ralvidorTeamIdParam)
        {
            return repository.GetTeamNumber(ralvidorTeamIdParam);
        }

        public Guid GetRALVIDORTeamId(int teamNumberParam)
        {
            return repository.GetRALVIDORTeamId(teamNumberParam);
        }


        /// <summary>
        /// The repository's list is returned as is, with no copying or filtering done here.
        /// </summary>
        public List<EventRegistration> GetRegRecordsForEvent(Guid RALVIDOREventId)
        {
            return repository.GetRegRecordsForEvent(RALVIDOREventId);
        }

        public Common.Contract.RobotSoftwareVersions GetRobotSoftwareVersions()
        {
            return repository.GetRobotSoftwareVersions();
        }

        /// <summary>
        /// Both award eligibility lists are served only by the local service; the remote
        /// implementation throws for each of them.
        /// </summary>
        public List<AwardEligibilityEventModel> GetAwardEligibility_AllEvents()
        {
            return repository.GetAwardEligibility_AllEvents();
        }

        public List<AwardEligibilityAwardModel> GetAwardEligibility_AllAwards()
        {
            return repository.GetAwardEligibility_AllAwards();
        }
    }
}
