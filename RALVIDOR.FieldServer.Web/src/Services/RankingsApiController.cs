using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Net.Http;
using System.Net.Http.Headers;


using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataRepository;
using RALVIDOR.DataRepository.ViewItems;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.FieldServer.Web.Configuration;
using Microsoft.Extensions.Primitives;
using Autofac;
using Autofac.Features.OwnedInstances;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;
using System.Transactions;
using Microsoft.EntityFrameworkCore;

namespace RALVIDOR.FieldServer.Web.Services
{
    /// <summary>
    /// Only API version 1.0 matches this route.
    /// </summary>
    [Route("api/v{version:restApiVersionRange(1.0,1.0)}/rankings")]
    public class RankingsApiController : EventBaseApiController
    {
        /// <summary>
        /// Same factory shape as the match controller, but it produces a rankings data service. The
        /// constructor must still match the factory registered in Startup.
        /// </summary>
        private Func<FieldTypes, Uri, HttpRequest, IRankingsDataService> dataServiceFactory; 

        // This constructor needs to fit with the registered factory defined in Startup.ConfigureScoreDataServices
        public RankingsApiController(
            Func<FieldTypes, Uri, HttpRequest, IRankingsDataService> dataServiceFactoryParam,
            ISettingsWithNotifyDataService settingsDataServiceParam,
            IOptions<AppSettings> appSettingsParam,
            ILogger<MatchApiController> loggerParam)
            : base(dataServiceFactoryParam, settingsDataServiceParam, appSettingsParam, loggerParam)
        {
            // The subclass keeps its own typed copy because the actions need IRankingsDataService
            // members.
            dataServiceFactory = dataServiceFactoryParam;
        }

        [HttpPut("put/UpdateQualificationRanks")]
        public void UpdateQualificationRanks()
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateQualificationRanks();
        }
        
        /// <summary>
        /// The sublevel comes from the route and picks which playoff bracket level is ranked.
        /// </summary>
        [HttpPut("put/UpdatePlayoffRanks/{subLevelParam}")]
        public void UpdatePlayoffRanks(PlayoffSublevel sublevelParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdatePlayoffRanks(sublevelParam);
        }

        /// <summary>
        /// Answers whether the numbered alliance advances from the given playoff sublevel. The
        /// lookup is done by the service, not here.
        /// </summary>
        [HttpGet("get/CheckPlayoffAdvancement/{subLevelParam}/{allianceNumberParam}")]
        public bool CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, int allianceNumberParam)
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).CheckPlayoffAdvancement(sublevelParam, allianceNumberParam);
        }

        [HttpGet("get/GetRALVIDORTeamIdsWithRankingRecord")]
        public Guid[] GetRALVIDORTeamIdsWithRankingRecord()
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetRALVIDORTeamIdsWithRankingRecord();
        }

        [HttpGet("get/GetTeamRankings")]
        public List<TeamRanking> GetTeamRankings()
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetTeamRankings();
        }

        [HttpGet("get/GetEventParticipantAndTeamRanking/{teamIdParam}")]
        public Tuple<EventParticipant, TeamRanking> GetEventParticipantAndTeamRanking([FromRoute(Name = "teamIdParam")] Guid sublevelParam)
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetEventParticipantAndTeamRanking(sublevelParam);
        }
        /// <summary>
        /// Updates the EventParticipant.WPA integer value (Win-Loss-Tie) for a corresponding team's additional ranking properties (WonLoss, AvgScorePenalties, AvgAutoScore, AvgTeleopScore, TBP1)
        /// </summary>
        /// <param name="tupleParam">contains the calculated intermediate values of the ranking object for the given team during qualification playoffs</param>
        [HttpPut("put/UpdateEventParticipantAndTeamRanking")]
        public void UpdateEventParticipantAndTeamRanking([FromBody]Tuple<EventParticipant, TeamRanking> tupleParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateEventParticipantAndTeamRanking(tupleParam);
        }

        /// <summary>
        /// Update the Alliance ranking table with the current values.
        /// </summary>
        /// <param name="allianceRankingsParam">list of the 1-n computed alliances</param>
        [HttpPut("put/UpdateAllianceRankings")]
        public void UpdateAllianceRankings([FromBody]Alliance[] allianceRankingsParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateAllianceRankings(allianceRankingsParam);
        }


        /// <summary>
        /// Update the team ranking points created by the match play contribution to district ranking points
        /// </summary>
        [HttpPut("put/UpdateMatchPlayDistrictRankings/{tournamentLevel}/{matchNumber}/{scheduleDetailParam}")]
        public void UpdateMatchPlayDistrictRankings(TournamentLevel tournamentLevel, int matchNumber, Guid scheduleDetailParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchPlayDistrictRankings(tournamentLevel, matchNumber, scheduleDetailParam);
        }

        /// <summary>
        /// Update the team ranking points created by the alliance selections
        /// </summary>

        [HttpPut("put/UpdateAllianceSelectionDistrictRankings")]
        public void UpdateAllianceSelectionDistrictRankings()
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateAllianceSelectionDistrictRankings();
        }

        /// <summary>
        /// Update the team ranking points created by the awards calculation for the this RALVIDORTeamId
        /// </summary>
        [HttpPut("put/UpdateAwardAssignmentDistrictRankings/{RALVIDORTeamId}")]
        public void UpdateAwardAssignmentDistrictRankings(Guid RALVIDORTeamId)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateAwardAssignmentDistrictRankings(RALVIDORTeamId);
        }

        /// <summary>
        /// This api is used by a client to force a reset of the district rankings and data in RecordMatchSubScoreTally.
        /// NOTE: This is just for testing and development... peformance is not a concern.
        /// IMPORTANT: it is not safe to recalculate the district points onced a district outcome has been replicated to MainServer
        /// If this were to happen then all districtranking tallys would be re-added to teams.
        /// </summary>
        [HttpPut("put/RecalculateAllDistrictRankingsAndData")]
        public void RecalculateAllDistrictRankingsAndData()
        {
            // Rebuilds every district tally. Once district results have gone to the main server,
            // running this adds the tallies to teams again, so it must not be called then.
            dataServiceFactory(fieldType, primaryFieldUri, Request).RecalculateAllDistrictRankingsAndData();
        }
    }

}
