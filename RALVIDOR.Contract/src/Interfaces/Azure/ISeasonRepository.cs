/*
 * Declares the storage side of season queries and edits, with signatures that mostly match
 * ISeasonDataService.
 */
using System;
using System.Collections.Generic;

using RALVIDOR.Base.WebResources.Models;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Base.WebResources.Models.Index;
using RALVIDOR.Base.WebResources.Models.Admin;
using RALVIDOR.Base.ApiResources.RequestsOut.FMEA;
using RALVIDOR.Base.ApiResources.Models;
using RALVIDOR.Common.Contract.Azure;
using RALVIDOR.Common.Contract.Models;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface ISeasonRepository
    {
        List<EventBasicInfoModel> GetThisWeeksEvents();
        List<LiveEventViewModel> GetLiveEventStatus();
        List<EventBasicInfoModel> GetSeasonAllEvents(int season, bool includeNotPublicEvents, out List<EventBasicInfoModel> FIRSTCmpEvents, out List<EventBasicInfoModel> DistCmpEvents, out List<EventBasicInfoModel> OffSeasonEvents);
        Dictionary<int, String> GetAllSeasonsAsDict(int currentSeason, int minSeason, int maxSeason);
        List<RegionAzure> GetAllDistrictsInSeason(int currentSeason);

        /// <summary>
        /// Takes prepared event and tournament rows rather than individual fields and returns a
        /// FIRSTEventAzure.
        /// </summary>
        FIRSTEventAzure InsertNewOffSeasonEvent(int season, FIRSTEventAzure toAddEvent, TournamentAzure toAddTourney);
        void InsertRegistrationsForTeams(int season, Guid RALVIDOREventId, List<int> teams);

        /// <summary>
        /// The optional exclusion flags default to false, so leaving them out turns both exclusions
        /// off.
        /// </summary>
        List<EventBasicInfoModel> IndexEventListings(int season, bool includeNotPublicEvents, out List<EventBasicInfoModel> FIRSTCmpEvents, out List<EventBasicInfoModel> DistCmpEvents, out List<EventBasicInfoModel> OffSeasonEvents, bool excludeCmpSubdivision = false, bool excludeDcmpDivision = false);

        /// <summary>
        /// One lookup serves both keys: the id and the number are both nullable, so a caller can
        /// supply either one.
        /// </summary>
        TeamAzure GetTeamInfo(int season, Guid? RALVIDORTeamId, int? teamNumber);
        List<WebcastGuideEventViewModel> GetWebcastGuideWithEventData();

        Guid RALVIDOREventIdFromEventCode(int year, string eventCodeParam);
        Guid RALVIDORSeasonIdFromYear(int year);
        Guid RALVIDORTeamIdFromTeamNumber(int season, int teamNumber);

        List<AwardAzure> GetUniqueSponsorableAwards(int season);
        AwardAzure GetSingleAward(int season, int itAwardId);
        void SaveSponsorInfo(int season, int itAwardId, byte[] serialized);

        List<AwardEligibilityEventModel> AwardElig_AllEvents(int season, Guid RALVIDOREventId);
        List<AwardEligibilityTeamModel> AwardElig_AllTeams(int season, Guid RALVIDOREventId);
        List<AwardEligibilityAwardModel> AwardElig_AllAwards(int season, Guid RALVIDOREventId);
        /// <summary>
        /// Fills the two team lists as out parameters, so both are assigned whenever the call
        /// returns normally.
        /// </summary>
        void AwardElig_EI_RAS(out List<AwardEligibilityTeamModel> eiTeams, out List<AwardEligibilityTeamModel> rasTeams, int season, Guid RALVIDOREventId);
        List<AwardEligibilityAwardAssignmentModel> AwardElig_AllAssignments(int season, List<AwardEligibilityTeamModel> teams);

        /// <summary>
        /// Takes only a season, unlike SyncProvisionedCodes on the data service, which also takes
        /// truck and event flags.
        /// </summary>
        List<string> SyncProvisionedScopes_All(int season);
    }
}
