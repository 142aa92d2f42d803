/*
 * Declares storage operations for event details, keyed by season with an event code or a RALVIDOR
 * event id, and mirrors most members of IEventDetailDataService.
 */
using System;
using System.Collections.Generic;

using RALVIDOR.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Base.WebResources.Models;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;

using RALVIDOR.Base.ApiResources.Models;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IEventDetailRepository
    {
        EventBasicInfoModel GetEventBasicInfo(int season, string eventCode);
        string GetEventCreationPin(int season, string eventCode);
        List<ScheduleParameterAzure> GetEventSchedParams(int seasonParam, Guid RALVIDOREventId);
        /// <summary>
        /// Returns the full list of expected awards for an event, where the data-service
        /// counterpart returns a three-integer Tuple instead.
        /// </summary>
        List<AwardAzure> GetExpectedAwards(int seasonParam, Guid RALVIDOREventId);
        List<ResourceInfoViewModel> GetEventPeopleResources(int seasonParam, Guid RALVIDOREventId, bool eventStaffOnly);
        List<ResourceInfoViewModel> GetAllSupportStaff(int seasonParam);
        /// <summary>
        /// Takes one webcast string for the event, unlike the data-service method, which takes an
        /// event code, an action and one URL.
        /// </summary>
        void UpdateEventWebcasts(int season, Guid RALVIDOREventId, string webcaststring);
        void UpdateEventSupport(int seasonParam, Guid RALVIDOREventId, List<Tuple<ResourceAssignmentTypes, Guid>> listToProcess);
        List<AwardAssignmentsEventWizard> GetAllAwards(int season, string eventCode, bool personAwdsOnly);
        void UpdatePersonAward(int season, Guid RALVIDOREventId, Guid RALVIDORAwardId, int Series, string firstName, string lastName, string editorName);
        /// <summary>
        /// Maps a season and RALVIDOR event id back to its event code, the reverse of the lookups
        /// keyed by code.
        /// </summary>
        string GetEventCode(int seasonParam, Guid ralvidorEventIdParam);
        TournamentLevel GetTournamentLevelByScheduleDetailId(int seasonParam, Guid ralvidorEventIdParam, Guid scheduleDetailIdParam);
        Tuple<TournamentLevel, int> GetTournamentLevelMatchNumberByMatchId(int seasonParam, Guid ralvidorEventIdParam, Guid ralvidorMatchIdParam);
    }
}
