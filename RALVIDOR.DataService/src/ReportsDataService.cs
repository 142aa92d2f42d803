/*
 * Builds event and team report data for callers by reading through the injected reports
 * repository. Each single-event method loads one FIRSTEvent by id, copies its descriptive fields
 * into a new FIRSTEventViewModel, adds one report-specific figure from a separate repository
 * query, and returns the result wrapped in a one-element list. The season-wide methods return the
 * repository's lists unchanged. Apart from the dependencies set in the constructor there is no
 * shared state, so the methods can be called in any order.
 */
using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace RALVIDOR.DataService
{
    public partial class ReportsDataService :  EventBaseLocalDataService, IReportsDataService, IEventBaseDataService
    {
        #region constructor
        /// <summary>
        /// Dependencies are stored once by the constructor and read by the class's members; the
        /// repository field keeps the derived type IReportsRepository so report-specific queries
        /// can be called without casting.
        /// </summary>
        IAwardEligibilityService awardEligService;         
        IEventWizardDataService eventWizardService;
        IReportsRepository repository;
        ISettingsRepository settingsRepository;
        /// <summary>
        /// The same reports repository is handed to the base constructor and also kept locally, so
        /// base and derived code read from one repository instance.
        /// </summary>
        public ReportsDataService(ISystemBaseRepository systemRepositoryParam,
                                  IReportsRepository repositoryParam,
                                  IEventWizardDataService eventWizardServiceParam,
                                  IAwardEligibilityService awardEligServiceParam,
                                  ISettingsRepository settingsRepoParam,
                                ILifetimeScope parentScopeParam, ILogger<ReportsDataService> loggerParam) : 
            base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
        {            
            repository = repositoryParam;            
            awardEligService = awardEligServiceParam;
            settingsRepository = settingsRepoParam;
            eventWizardService = eventWizardServiceParam;
        }
        #endregion

        #region all event reports
        /// <summary>
        /// Season-wide event list comes straight from the repository, with no mapping or filtering
        /// here.
        /// </summary>
        public List<FIRSTEventViewModel> GetAllSeasonEvents()
        {
            return repository.GetAllSeasonEvents();
        }

        #endregion

        #region single event reports


        /// <summary>
        /// present the data in a context to list details of the FIRST event with its schedule data (match count per team)
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <param name="tourneyLevel"></param>
        /// <returns>An in-memory list of a single event</returns>
        public List<FIRSTEventViewModel> GetSingleEventWithScheduleInfo(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            // The list always holds exactly one entry, so callers that expect a list can take this
            // single event.
            List<FIRSTEventViewModel> singleEvent = new List<FIRSTEventViewModel>();

            // The per-team match count is queried separately from the event record. If the
            // repository returns null for the event, reading anEvent's properties throws
            // NullReferenceException.
            int matchCount = repository.MatchesPerTeam(RALVIDOREventId, tourneyLevel);
            FIRSTEvent anEvent = repository.GetSingleEvent(RALVIDOREventId);

            // TourneyLevel holds the enum member's name, so TournamentLevel.Qualification becomes
            // "Qualification". EventCode is always the literal "UNKNOWN" and is not taken from the
            // event record.
            singleEvent.Add(new FIRSTEventViewModel()
            {
                RALVIDOREventId = anEvent.RALVIDOREventId,
                EventName = anEvent.EventName,
                MatchesPerTeam = matchCount,
                TourneyLevel = tourneyLevel.ToString(),
                Venue = anEvent.Venue,
                City = anEvent.City,
                State = anEvent.StateProv,
                Country = anEvent.Country,
                EventCode = "UNKNOWN",
                StartDate = anEvent.StartDate,
                EndDate = anEvent.EndDate,
                AllianceCount = anEvent.AllianceCount
            });

            return singleEvent;
        }

        /// <summary>
        /// present the data in a context to list details of the FIRST event with its qualification match progress (qual matches played)
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns>An in-memory list of a single event</returns>
        public List<FIRSTEventViewModel> GetSingleEventWithQualMatchProgress(Guid RALVIDOREventId)
        {
            // Same shape as the schedule report, but the tournament level is fixed to
            // Qualification, MatchesPerTeam is fixed at 0, and the only computed figure is the
            // count of qualification matches played.
            List<FIRSTEventViewModel> singleEvent = new List<FIRSTEventViewModel>();

            FIRSTEvent anEvent = repository.GetSingleEvent(RALVIDOREventId);

            singleEvent.Add(new FIRSTEventViewModel()
            {
                RALVIDOREventId = anEvent.RALVIDOREventId,
                EventName = anEvent.EventName,
                MatchesPerTeam = 0,
                TourneyLevel = TournamentLevel.Qualification.ToString(),
                Venue = anEvent.Venue,
                City = anEvent.City,
                State = anEvent.StateProv,
                Country = anEvent.Country,
                EventCode = "UNKNOWN",
                StartDate = anEvent.StartDate,
                EndDate = anEvent.EndDate,
                QualMatchesPlayed = repository.GetQualMatchesPlayedCount(RALVIDOREventId),
                AllianceCount = anEvent.AllianceCount
            });

            return singleEvent;
        }

        /// <summary>
        /// Takes the caller's tournament level and adds the repository's bypass count for that
        /// event and level. MatchesPerTeam is not set, so it keeps the view model's default value.
        /// </summary>
        public List<FIRSTEventViewModel> GetSingleEventWithBypassCount(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            List<FIRSTEventViewModel> singleEvent = new List<FIRSTEventViewModel>();

            FIRSTEvent anEvent = repository.GetSingleEvent(RALVIDOREventId);

            singleEvent.Add(new FIRSTEventViewModel()
            {
                RALVIDOREventId = anEvent.RALVIDOREventId,
                EventName = anEvent.EventName,
                TourneyLevel = tourneyLevel.ToString(),
                Venue = anEvent.Venue,
                City = anEvent.City,
                State = anEvent.StateProv,
                Country = anEvent.Country,
                EventCode = "UNKNOWN",
                StartDate = anEvent.StartDate,
                EndDate = anEvent.EndDate,
                BypassCount = repository.BypassCount(RALVIDOREventId, tourneyLevel),
                AllianceCount = anEvent.AllianceCount
            });

            return singleEvent;
        }

        /// <summary>
        /// Base event details with TourneyLevel set to "None", because no level is chosen, plus the
        /// tournament type looked up by event id.
        /// </summary>
        public List<FIRSTEventViewModel> GetSingleEvent(Guid RALVIDOREventId)
        {
            List<FIRSTEventViewModel> singleEvent = new List<FIRSTEventViewModel>();

            FIRSTEvent anEvent = repository.GetSingleEvent(RALVIDOREventId);

            // The tournament type lookup runs as part of this initializer, so it makes one more
            // repository call after GetSingleEvent.
            singleEvent.Add(new FIRSTEventViewModel()
            {
                RALVIDOREventId = anEvent.RALVIDOREventId,
                EventName = anEvent.EventName,
                TourneyLevel = TournamentLevel.None.ToString(),
                Venue = anEvent.Venue,
                City = anEvent.City,
                State = anEvent.StateProv,
                Country = anEvent.Country,
                EventCode = "UNKNOWN",
                StartDate = anEvent.StartDate,
                EndDate = anEvent.EndDate,
                AllianceCount = anEvent.AllianceCount,
                TournamentType = repository.GetTournamentType(RALVIDOREventId)
            });

            return singleEvent;
        }



        #endregion

        #region teams
        public List<TeamViewModel> GetAllSeasonTeams()
        {
            // Passes null where GetAllEventTeams passes an event id; both use the same repository
            // query, and only this argument sets which teams come back.
            return repository.GetAllSeasonTeams(null);
        }

        public List<TeamViewModel> GetAllEventTeams(Guid RALVIDOREventId)
        {
            // Reuses the season-team query with the event id as its argument rather than calling a
            // separate per-event query.
            return repository.GetAllSeasonTeams(RALVIDOREventId);
        }
        #endregion        
    }
}
