using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Standard header file that operates on award eligibility
    /// </summary>
    public interface IAwardEligibilityService
    {
        /// <summary>
        /// Determines each teams eligbility based on status of the supplied event's awards
        /// </summary>
        /// <param name="RALVIDOREventId">The RALVIDOREventId we are checking</param>
        /// <param name="seasonStartingRookieNumber">Year in the four digit format</param>
        /// <param name="allEvents">All loaded events</param>
        /// <param name="allTeams">All loaded teams; MUST INCLUDE UNregistered teams as well, include team unregistered flags in model</param>
        /// <param name="allAwards">All loaded awards</param>
        /// <param name="allHistoricalAssignments">All award assignments for past events</param>
        /// <returns>A dictionary that contains each event, with another list for all the teams in that event
        /// In the event that there is no previous teams for an event type (e.g. we don't know if a division
        /// team is an EA, so we return that they arent an EA</returns>
        List<AwardEligibilityResultModel> EligibilityByEventType(Guid RALVIDOREventId, int seasonStartingRookieNumber, List<AwardEligibilityEventModel> allEvents, List<AwardEligibilityTeamModel> allTeams, List<AwardEligibilityAwardModel> allAwards, List<AwardEligibilityAwardAssignmentModel> allHistoricalAssignments);

        /// <summary>
        /// Determines whether the supplied team may be assigned the supplied award
        /// </summary>
        /// <param name="eligibilityMessage">Message describing the eligibility result</param>
        /// <param name="seasonStartingRookieNumber">Year in the four digit format</param>
        /// <param name="RALVIDOREventId">The RALVIDOREventId we are checking</param>
        /// <param name="RALVIDORAwardId">The award being assigned</param>
        /// <param name="targetTeam">The team receiving the award</param>
        /// <param name="allAwards">All loaded awards</param>
        /// <param name="allCurrentEventAssignments">All award assignments for the current event</param>
        /// <param name="eventTypeEligibility">The eligibility result for the event type</param>
        /// <returns>True if the team is eligible for the award</returns>
        bool EligibileForAwardAssignment(out string eligibilityMessage, int seasonStartingRookieNumber, Guid RALVIDOREventId, Guid RALVIDORAwardId, AwardEligibilityTeamModel targetTeam, List<AwardEligibilityAwardModel> allAwards, List<AwardEligibilityAwardAssignmentModel> allCurrentEventAssignments, AwardEligibilityResultModel eventTypeEligibility);
    }
}
