/*
 * Declares reads and updates of event details, keyed by season plus either an event code or a
 * RALVIDOR event id. They cover basic info, the creation pin, schedule parameters, award counts,
 * staff resources, webcasts and person awards. Most signatures match IEventDetailRepository. Two
 * differ: award counts come back here as an integer triple instead of an expected-award list, and
 * webcast updates take an event code, an action and one URL instead of a single webcast string.
 */
using System;
using System.Collections.Generic;

using RALVIDOR.Base.Enums;
using RALVIDOR.Base.WebResources.Models;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;

using RALVIDOR.Base.ApiResources.Models;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IEventDetailDataService
    {
        EventBasicInfoModel GetEventBasicInfo(int season, string eventCode);
        string GetEventCreationPin(int season, string eventCode);
        List<ScheduleParameterAzure> GetEventSchedParams(int seasonParam, Guid RALVIDOREventId);
        /// <summary>
        /// Returns three integers in a Tuple, but the signature does not name each item, so check
        /// the implementation before relying on their order.
        /// </summary>
        Tuple<int, int, int> GetAwardsTargetAndAssigned(int seasonParam, Guid RALVIDOREventId, string eventCode);
        List<ResourceInfoViewModel> GetEventPeopleResources(int seasonParam, Guid RALVIDOREventId, bool eventStaffOnly);
        List<ResourceInfoViewModel> GetAllSupportStaff(int seasonParam);
        /// <summary>
        /// The action is a free string rather than an enum, so the implementation decides which
        /// values it accepts.
        /// </summary>
        void UpdateEventWebcasts(int seasonParam, string eventCode, Guid RALVIDOREventId, string action, string webcasturl);
        /// <summary>
        /// Each tuple pairs an assignment type with the Guid of the resource it applies to.
        /// </summary>
        void UpdateEventSupport(int seasonParam, Guid RALVIDOREventId, List<Tuple<ResourceAssignmentTypes, Guid>> listToProcess);
        List<AwardAssignmentsEventWizard> GetAllAwards(int season, string eventCode, bool personAwdsOnly);
        void UpdatePersonAward(int season, Guid RALVIDOREventId, Guid RALVIDORAwardId, int Series, string firstName, string lastName, string editorName);
        string GetEventCode(int seasonParam, Guid ralvidorEventIdParam);
        TournamentLevel GetTournamentLevelByScheduleDetailId(int seasonParam, Guid ralvidorEventIdParam, Guid scheduleDetailIdParam);
        /// <summary>
        /// Returns both the tournament level and the match number for one match id in a single
        /// Tuple.
        /// </summary>
        Tuple<TournamentLevel, int> GetTournamentLevelMatchNumberByMatchId(int seasonParam, Guid ralvidorEventIdParam, Guid ralvidorMatchIdParam);
    }
}
