using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;

namespace RALVIDOR.Common.Infrastructure.Services
{
    public class AwardEligibilityService : IAwardEligibilityService
    {
        /// <summary>
        /// Determines which teams are judged-award eligible using current 
        /// data and season rules
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <param name="seasonStartingRookieNumber"></param>
        /// <param name="allEvents"></param>
        /// <param name="allTeams"></param>
        /// <param name="allAwards"></param>
        /// <param name="allHistoricalAssignments"></param>
        /// <returns></returns>
        public List<AwardEligibilityResultModel> EligibilityByEventType(Guid RALVIDOREventId,
            int seasonStartingRookieNumber,
            List<AwardEligibilityEventModel> allEvents,
            List<AwardEligibilityTeamModel> allTeams, 
            List<AwardEligibilityAwardModel> allAwards, 
            List<AwardEligibilityAwardAssignmentModel> allHistoricalAssignments)
        {
            List<AwardEligibilityResultModel> eligibilityResults = new List<AwardEligibilityResultModel>();

            // Single throws when no event or more than one event has this id, so allEvents must
            // hold the target event exactly once.
            AwardEligibilityEventModel targetEvent = allEvents.Single(x => x.RALVIDOREventId == RALVIDOREventId);

            foreach (AwardEligibilityTeamModel team in allTeams)
            {
                List<AwardEligibilityAwardResultModel> awardEligibility = new List<AwardEligibilityAwardResultModel>();

                List<AwardEligibilityAwardAssignmentModel> historicalEventAssignments = allHistoricalAssignments.Where(x => x.RALVIDORTeamId == team.RALVIDORTeamId).ToList();

                // Only awards of the target event's tournament type are rated, so each team's
                // result lists just those award ids.
                foreach (AwardEligibilityAwardModel award in allAwards.Where(x => x.TournamentType == targetEvent.TournamentType))
                {
                    // all base awards are eligible, let's check:
                    bool eligible = true;
                    // Later rules overwrite this, so when several rules fail, the note reports the
                    // last failing rule while eligible stays false.
                    string note = string.Empty;

                    // Rule 2: Each team may win a given Culture Award at each level only once
                    if (award.CultureType != null)
                    {
                        // Counts wins of any award of this culture type and tournament type, so
                        // one earlier win of a sibling award also blocks this one.
                        List<AwardEligibilityAwardModel> matchingAwards = allAwards.Where(x => x.TournamentType == targetEvent.TournamentType).Where(x => x.CultureType == award.CultureType).ToList();

                        int teamCount = 0;
                        foreach (AwardEligibilityAwardModel awd in matchingAwards)
                        {
                            teamCount += historicalEventAssignments.Count(x => x.RALVIDORAwardId == awd.RALVIDORAwardId);
                        }
                        if (teamCount > 0)
                        {
                            eligible = false;
                            note = "Rule 2: Team has already won at this tournament level";
                        }
                    }

                    // Rule 3: A team may not win awards from a district event that is not the one they are attending
                    if (award.CultureType != null)
                    {
                        // Compares district ids as given; if both team and event have no district
                        // they count as the same district.
                        if (team.RALVIDORDistrictId != targetEvent.RALVIDORDistrictId)
                        {
                            eligible = false;
                            note = "Rule 3: Team is out of district";
                        }
                    }

                    // Rule 4: A team may only win Engineering Inspiration on a champions awards round if they competed in a District Championship
                    if (award.CultureType != null)
                    {
                        if (targetEvent.TournamentType == TournamentType.ChampionshipSubdivision ||
                            targetEvent.TournamentType == TournamentType.Championship ||
                            targetEvent.TournamentType == TournamentType.ChampionshipDivision)
                        {
                            // Only the DistrictChampionshipWithLevels tier counts here, and
                            // the win must have come at an event in the team's own district.
                            List<AwardEligibilityAwardModel> matchingAwards = allAwards.Where(x => x.CultureType == award.CultureType).ToList();
                            matchingAwards = matchingAwards.Where(x => x.TournamentType == TournamentType.DistrictChampionshipWithLevels).ToList();

                            int teamEngInspWinCount = 0;
                            foreach (AwardEligibilityAwardModel awd in matchingAwards)
                            {
                                List<AwardEligibilityAwardAssignmentModel> wins = historicalEventAssignments.Where(x => x.RALVIDORAwardId == awd.RALVIDORAwardId).ToList();

                                foreach (AwardEligibilityAwardAssignmentModel win in wins)
                                {
                                    // SingleOrDefault throws if two events share an id; a win
                                    // whose event is absent from allEvents is not counted.
                                    AwardEligibilityEventModel winEvent = allEvents.SingleOrDefault(x => x.RALVIDOREventId == win.RALVIDOREventId);
                                    if (winEvent != null && winEvent.RALVIDORDistrictId == team.RALVIDORDistrictId)
                                    {
                                        teamEngInspWinCount++;
                                    }
                                }
                            }
                            // With no qualifying awards configured, every team fails this rule
                            // rather than passing it.
                            if (matchingAwards.Count() == 0 || teamEngInspWinCount == 0)
                            {
                                eligible = false;
                                note = "Rule 4: Team did not win at district event";
                            }
                        }
                    }

                    // Rule 5: A team may only win Rookie awards if they are a true rookie in terms of both number and events
                    bool eligibleForAward = RookieAwardEligibilityCheck(out string message, award.AwardType, seasonStartingRookieNumber, team.RookieYear, DateTime.UtcNow.Year, team.TeamNumber);
                    if (!eligibleForAward)
                    {
                        eligible = false;
                        note = message;
                    }

                    // Rule 6: A team may only win an Engineering Inspiration invitation at District and Regional level if they won Engineering Inspiration 
                    // or awards on the Program Awards Site with lesser Awards Round level (e.g. District and Division Event)
                    if (award.CultureType != null)
                    {
                        if (targetEvent.TournamentType == TournamentType.DistrictChampionshipWithLevels ||
                            targetEvent.TournamentType == TournamentType.DistrictChampionshipDivision ||
                            targetEvent.TournamentType == TournamentType.DistrictChampionship)
                        {
                            List<AwardEligibilityAwardModel> matchingAwards = allAwards.Where(x => x.CultureType == award.CultureType).ToList();
                            // District event and championship-level wins both count as qualifying for
                            // the district championship rounds.
                            matchingAwards = matchingAwards.Where(x => x.TournamentType == TournamentType.DistrictEvent || x.TournamentType == TournamentType.ChampionshipSubdivision || x.TournamentType == TournamentType.Championship || x.TournamentType == TournamentType.ChampionshipDivision).ToList();

                            int teamEngInspWinCount = 0;
                            foreach (AwardEligibilityAwardModel awd in matchingAwards)
                            {
                                teamEngInspWinCount += historicalEventAssignments.Count(x => x.RALVIDORAwardId == awd.RALVIDORAwardId);
                            }

                            if (matchingAwards.Count == 0 || teamEngInspWinCount == 0)
                            {
                                eligible = false;
                                note = "Rule 6: Team did not win at district championship or regional level";
                            }
                        }
                    }

                    // Rule 7: A rookie team may not win the Chairman's award
                    if (award.CultureType != null)
                    {
                        if (award.CultureType.Value == AwardCultureType.Chairmans)
                        {
                            int? tYear = team.RookieYear;
                            int sYear = DateTime.UtcNow.Year;
                            // A null rookie year gives 0 from GetValueOrDefault, and the null
                            // check also keeps it out, so only a team whose rookie year equals
                            // this UTC year is blocked.
                            if (tYear.GetValueOrDefault() == sYear && tYear != null)
                            {
                                eligible = false;
                                note = "Rule 7: Rookie team not eligible";
                            }
                        }
                    }

                    // Rule 8: Field Pass is not an active awards round
                    if (!team.IsCompeting)
                    {
                        // A team not competing stays eligible only for the two culture types named
                        // here; awards with no culture type are always blocked.
                        if (award.CultureType == null ||
                            (award.CultureType.Value != AwardCultureType.EngineeringInspiration &&
                             award.CultureType.Value != AwardCultureType.Chairmans))
                        {
                            eligible = false;
                            note = "Rule 8: Team is not competing at event";
                        }
                    }

                    awardEligibility.Add(new AwardEligibilityAwardResultModel
                    {
                        RALVIDORAwardId = award.RALVIDORAwardId,
                        IsEligible = eligible,
                        Note = note
                    });

                }

                eligibilityResults.Add(new AwardEligibilityResultModel
                {
                    RALVIDORTeamId = team.RALVIDORTeamId,
                    Awards = awardEligibility
                });
            }

            return eligibilityResults;
        }

        /// <summary>
        /// Checks the eligibility of a judged award for a team at the current event against 
        /// • existing assignments to those judged awards
        /// • rookie eligibility rules for rookie award assignments
        /// </summary>
        /// <returns></returns>
        public bool EligibileForAwardAssignment(out string eligibilityMessage, 
            int seasonStartingRookieNumber,
            Guid RALVIDOREventId,
            Guid RALVIDORAwardId,
            AwardEligibilityTeamModel targetTeam,
            List<AwardEligibilityAwardModel> allAwards,
            List<AwardEligibilityAwardAssignmentModel> allCurrentEventAssignments,
            AwardEligibilityResultModel eventTypeEligibility)
        {
            bool eligible = true;
            eligibilityMessage = "Eligible";

            // Throws unless the award id appears exactly once in allAwards.
            AwardEligibilityAwardModel targetAward = allAwards.Single(x => x.RALVIDORAwardId == RALVIDORAwardId);

            // eventTypeEligibility must come from EligibilityByEventType for this team and hold
            // this award once, or Single throws.
            AwardEligibilityAwardResultModel eventMatchedAwardResult = eventTypeEligibility.Awards.Single(x => x.RALVIDORAwardId == RALVIDORAwardId);
            // if the award is not in the list of valid awards based on event type, then stop
            if (!eventMatchedAwardResult.IsEligible)
            {
                eligible = false;
                eligibilityMessage = eventMatchedAwardResult.Note;
                // Stops at the first failure, so the note from the event-type check is the message
                // returned.
                return eligible;
            }

            // one judged award only rule for all different combinations of division and district events, except for Champions Awards events
            if (targetAward.AwardType == AwardType.ForTeam_Judged_AllTeams || targetAward.AwardType == AwardType.ForTeam_Judged_RookieOnly)
            {
                // does the team already have an award assigned in this event
                int existingAwardCount = allCurrentEventAssignments
                    .Join(allAwards, 
                        cur => cur.RALVIDORAwardId,
                        aa => aa.RALVIDORAwardId,
                        (cur, aa) => new {cur, aa})
                    .Where(x => x.aa.AwardType == AwardType.ForTeam_Judged_AllTeams || x.aa.AwardType == AwardType.ForTeam_Judged_RookieOnly)
                    .Where(x => x.cur.RALVIDORTeamId == targetTeam.RALVIDORTeamId)
                    .Select(x => x.cur).Count();
                if (existingAwardCount > 0)
                {
                    eligible = false;
                    eligibilityMessage = "Rule 1: Team has already been assigned a judged award at this event";
                }
            }

            // Rookie award different rules # 5 and the team is a rookie year but with a number that is not a true rookie number
            bool eligibleForAward = RookieAwardEligibilityCheck(out string message, targetAward.AwardType, seasonStartingRookieNumber, targetTeam.RookieYear, DateTime.UtcNow.Year, targetTeam.TeamNumber);
            if (!eligibleForAward)
            {
                eligible = false;
                eligibilityMessage = message;
            }

            return eligible;
        }

        /// <summary>
        /// Rookie award different rules # 5 and the team is a rookie year but with a number that is not a true rookie number
        /// </summary>
        /// <param name="message"></param>
        /// <param name="awardType"></param>
        /// <param name="seasonStartingRookieNumber"></param>
        /// <param name="teamRookieYear"></param>
        /// <param name="currentSeasonYear"></param>
        /// <param name="teamNumber"></param>
        /// <returns></returns>
        public bool RookieAwardEligibilityCheck(out string message, AwardType awardType, int seasonStartingRookieNumber, int? teamRookieYear, int currentSeasonYear, int teamNumber)
        {
            message = string.Empty;

            if (awardType == AwardType.ForTeam_Judged_RookieOnly)
            {
                // Comparisons with a null rookie year are false in C#, so a team with no rookie
                // year falls through and is treated as eligible.
                if ((teamRookieYear < currentSeasonYear - 1 && teamNumber > seasonStartingRookieNumber)
                    || (teamRookieYear == currentSeasonYear && teamNumber < seasonStartingRookieNumber))
                {
                    message = "Rule 5: Team is a rookie, but with veteran classification";
                    return false;
                }

                // With current year 2025, a rookie year of 2023 or earlier fails; 2024 and 2025
                // pass.
                if (teamRookieYear < currentSeasonYear - 1)
                {
                    message = "Rule 5: Team is not a rookie";
                    return false;
                }

                // Rookie years later than the current year also reach the final return true.
                if (teamRookieYear == currentSeasonYear || teamRookieYear == currentSeasonYear - 1)
                {
                    message = "";
                    return true;
                }
            }

            return true;
        }

    }
}
