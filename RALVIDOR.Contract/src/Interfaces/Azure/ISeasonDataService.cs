/*
 * Declares season-level queries and edits. They cover event listings split by category through out
 * parameters, season and district lookups, off-season event creation and team registration, team
 * info, webcast guides, id lookups from codes and numbers, sponsorable awards and
 * award-eligibility data. Most members match ISeasonRepository, with three differences. Event
 * creation here takes individual fields where the repository takes prepared rows. Team info has
 * two overloads where the repository has one with nullable keys. Provisioned-code sync takes two
 * flags besides the season.
 */
using System;
using System.Collections.Generic;

using RALVIDOR.Base.ApiResources.Models;
using RALVIDOR.Base.WebResources.Models;
using RALVIDOR.Base.WebResources.Models.Index;
using RALVIDOR.Base.WebResources.Models.Admin;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Common.Contract.Azure;
using RALVIDOR.Base.ApiResources.Excel.HttpOutputModels.WebcastGuide;
using RALVIDOR.Common.Contract.Models;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface ISeasonDataService
    {
        List<EventBasicInfoModel> GetThisWeeksEvents();
        List<LiveEventViewModel> GetLiveEventStatus();
        /// <summary>
        /// Returns the main list and fills three category lists through out parameters, which C#
        /// requires to be assigned before a normal return.
        /// </summary>
        List<EventBasicInfoModel> GetSeasonAllEvents(int season, bool includeNotPublicEvents, out List<EventBasicInfoModel> FIRSTCmpEvents, out List<EventBasicInfoModel> DistCmpEvents, out List<EventBasicInfoModel> OffSeasonEvents);
        Dictionary<int, String> GetAllSeasonsAsDict(int currentSeason, int minSeason, int maxSeason);
        List<RegionAzure> GetAllDistrictsInSeason(int currentSeason);

        /// <summary>
        /// alliances and alliancestyle are plain integers, so the implementation decides what their
        /// values mean.
        /// </summary>
        FIRSTEventAzure InsertNewOffSeasonEvent(int season, string eventName, string eventCode, DateTime startDate, DateTime endDate, string venueName, string venueAddress, string city, string state, string country, string website, string timezone, int alliances, int alliancestyle);
        void InsertRegistrationsForTeams(int season, Guid RALVIDOREventId, List<int> teams);

        /// <summary>
        /// Has the same out-parameter shape as GetSeasonAllEvents, plus two optional flags that
        /// default to false.
        /// </summary>
        List<EventBasicInfoModel> IndexEventListings(int season, bool includeNotPublicEvents, out List<EventBasicInfoModel> FIRSTCmpEvents, out List<EventBasicInfoModel> DistCmpEvents, out List<EventBasicInfoModel> OffSeasonEvents, bool excludeCmpSubdivision = false, bool excludeDcmpDivision = false);

        /// <summary>
        /// Two overloads look up a team, one by RALVIDOR id and one by team number.
        /// </summary>
        TeamAzure GetTeamInfo(int season, Guid RALVIDORTeamId);
        TeamAzure GetTeamInfo(int season, int teamNumber);
        List<WebcastGuideEventViewModel> GetWebcastGuideWithEventData();
        /// <summary>
        /// Each webcast status is a triple of strings, and the signature does not name the order of
        /// its items.
        /// </summary>
        List<Tuple<String, String, String>> GetLiveWebcastStatus();

        Guid RALVIDOREventIdFromEventCode(int year, string eventCodeParam);
        Guid RALVIDORSeasonIdFromYear(int year);
        Guid RALVIDORTeamIdFromTeamNumber(int season, int teamNumber);

        List<AwardAzure> GetUniqueSponsorableAwards(int season);
        AwardAzure GetSingleAward(int season, int itAwardId);
        void SaveSponsorInfo(int season, int itAwardId, byte[] serialized);
        List<AwardEligibilityEventModel> AwardElig_AllEvents(int season, Guid RALVIDOREventId);
        List<AwardEligibilityTeamModel> AwardElig_AllTeams(int season, Guid RALVIDOREventId);
        List<AwardEligibilityAwardModel> AwardElig_AllAwards(int season, Guid RALVIDOREventId);
        List<AwardEligibilityAwardAssignmentModel> AwardElig_AllAssignments(int season, List<AwardEligibilityTeamModel> teams);

        /// <summary>
        /// Fills two team lists through out parameters in one call.
        /// </summary>
        void AwardElig_EI_RAS(out List<AwardEligibilityTeamModel> eiTeams, out List<AwardEligibilityTeamModel> rasTeams, int season, Guid RALVIDOREventId);

        /// <summary>
        /// Takes two flags, trucks and events, with the season and returns a list of strings.
        /// </summary>
        List<String> SyncProvisionedCodes(int season, bool trucks, bool events);
    }
}
