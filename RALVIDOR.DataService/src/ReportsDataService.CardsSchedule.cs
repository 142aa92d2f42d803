/*
 * Builds a card report for one event and tournament level, with one row per play of each scheduled
 * match. Each row holds the team numbers, surrogate flags, the card shown in the match and the
 * effective card for all six alliance stations. Schedule rows come from GetSchedule, while matches
 * and per-station statuses are each fetched once from the repository and then filtered in memory
 * for every play. Schedule rows are walked in match number order and plays in play number order,
 * so the returned list comes out sorted by match, then by play. Card values are reduced to the
 * one-letter codes R, Y or F.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel;

namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService
    {
        /// <summary>
        /// Returns an empty list when no schedule row has a match number, or when no match record
        /// belongs to any numbered schedule row; nothing is written back.
        /// </summary>
        public List<CardsViewModel> GetCardsSchedule(Guid RALVIDOREventId, Common.Base.Enums.TournamentLevel tourneyLevel)
        {
            var list = new List<CardsViewModel>();

            // Schedule rows supply the description, team numbers and surrogate flags that are
            // copied into each report row.
            var sdvmlist = GetSchedule(RALVIDOREventId, tourneyLevel);

            // Both lists are loaded once for the whole event and level, so the loops below only
            // filter in memory instead of querying per match.
            var matchlist = repository.GetAllMatches(RALVIDOREventId, tourneyLevel);
            // Status rows are matched by match id, alliance and station; the lookups below expect
            // at most one row for each such combination.
            var matchstationstatuslist = repository.GetAllMatchStationStatuses(RALVIDOREventId, tourneyLevel);

            // Sorting happens before the null check, so rows without a match number are merely
            // skipped below and do not disturb the order of the others.
            foreach(var sdvm in sdvmlist.OrderBy(x=>x.MatchNumber))
            {
                // Schedule rows with no match number produce no report rows at all.
                if (sdvm.MatchNumber.HasValue)
                {
                    // These twelve codes are reassigned for every play before they are used, so a
                    // value from an earlier play never carries into a later row.
                    string redCmStation1 = "";
                    string redCmStation2 = "";
                    string redCmStation3 = "";
                    string redCeStation1 = "";
                    string redCeStation2 = "";
                    string redCeStation3 = "";
                    string blueCmStation1 = "";
                    string blueCmStation2 = "";
                    string blueCmStation3 = "";
                    string blueCeStation1 = "";
                    string blueCeStation2 = "";
                    string blueCeStation3 = "";

                    // A scheduled match can have several plays, each a separate match record. For
                    // example, match 5 with plays 1 and 2 yields two rows, both numbered 5, with
                    // PlayNumber 1 and then 2. A schedule row with no match records adds nothing.
                    var matches = matchlist.Where(m => m.RALVIDORScheduleDetailId == sdvm.RALVIDORScheduleDetailId).OrderBy(m => m.PlayNumber).ToList();

                    // Each play gets its own set of lookups and its own report row.
                    foreach (var targetMatch in matches)
                    {
                        // SingleOrDefault throws InvalidOperationException if two status rows
                        // share the same match, alliance and station. When no row exists it
                        // returns default(CardStatusType), and that default then goes through the
                        // same letter mapping below.
                        CardStatusType redCmStation1Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Red && mss.Station == StationType.Station1)
                            .Select(mss => mss.Card).SingleOrDefault();

                        CardStatusType redCmStation2Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Red && mss.Station == StationType.Station2)
                            .Select(mss => mss.Card).SingleOrDefault();

                        CardStatusType redCmStation3Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Red && mss.Station == StationType.Station3)
                            .Select(mss => mss.Card).SingleOrDefault();

                        // Blue stations use the same lookup with AllianceType.Blue; each of the
                        // six alliance and station pairs is looked up independently of the others.
                        CardStatusType blueCmStation1Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Blue && mss.Station == StationType.Station1)
                            .Select(mss => mss.Card).SingleOrDefault();

                        CardStatusType blueCmStation2Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Blue && mss.Station == StationType.Station2)
                            .Select(mss => mss.Card).SingleOrDefault();

                        CardStatusType blueCmStation3Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Blue && mss.Station == StationType.Station3)
                            .Select(mss => mss.Card).SingleOrDefault();

                        // Red maps to R and Yellow maps to Y; every other card value, including
                        // the default from a missing status row, maps to F. For example, a Red
                        // card at red station 1 gives R, and a Yellow one gives Y.
                        redCmStation1 = redCmStation1Count == CardStatusType.Red ? "R" : redCmStation1Count == CardStatusType.Yellow? "Y" : "F";
                        redCmStation2 = redCmStation2Count == CardStatusType.Red ? "R" : redCmStation2Count == CardStatusType.Yellow? "Y" : "F";
                        redCmStation3 = redCmStation3Count == CardStatusType.Red ? "R" : redCmStation3Count == CardStatusType.Yellow? "Y" : "F";
                        blueCmStation1 = blueCmStation1Count == CardStatusType.Red ? "R" : blueCmStation1Count == CardStatusType.Yellow? "Y" : "F";
                        blueCmStation2 = blueCmStation2Count == CardStatusType.Red ? "R" : blueCmStation2Count == CardStatusType.Yellow ? "Y" : "F";
                        blueCmStation3 = blueCmStation3Count == CardStatusType.Red ? "R" : blueCmStation3Count == CardStatusType.Yellow ? "Y" : "F";

                        // The effective card is read from the CardEffective field of the same
                        // status row used for the match card, so the two codes can differ for one
                        // station and play.
                        CardStatusType redCeStation1Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Red && mss.Station == StationType.Station1)
                            .Select(mss => mss.CardEffective).SingleOrDefault();

                        CardStatusType redCeStation2Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Red && mss.Station == StationType.Station2)
                            .Select(mss => mss.CardEffective).SingleOrDefault();

                        CardStatusType redCeStation3Count = matchstationstatuslist
                            .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Red && mss.Station == StationType.Station3)
                            .Select(mss => mss.CardEffective).SingleOrDefault();


                        CardStatusType blueCeStation1Count = matchstationstatuslist
                           .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Blue && mss.Station == StationType.Station1)
                           .Select(mss => mss.CardEffective).SingleOrDefault();

                        CardStatusType blueCeStation2Count = matchstationstatuslist
                           .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Blue && mss.Station == StationType.Station2)
                           .Select(mss => mss.CardEffective).SingleOrDefault();

                        CardStatusType blueCeStation3Count = matchstationstatuslist
                           .Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId && mss.Alliance == AllianceType.Blue && mss.Station == StationType.Station3)
                           .Select(mss => mss.CardEffective).SingleOrDefault();



                        // The mapping is the same as for the match card: Red becomes R, Yellow
                        // becomes Y, and anything else becomes F.
                        redCeStation1 = redCeStation1Count == CardStatusType.Red ? "R" : redCeStation1Count == CardStatusType.Yellow ? "Y" : "F";
                        redCeStation2 = redCeStation2Count == CardStatusType.Red ? "R" : redCeStation2Count == CardStatusType.Yellow ? "Y" : "F";
                        redCeStation3 = redCeStation3Count == CardStatusType.Red ? "R" : redCeStation3Count == CardStatusType.Yellow ? "Y" : "F";
                        blueCeStation1 = blueCeStation1Count == CardStatusType.Red ? "R" : blueCeStation1Count == CardStatusType.Yellow ? "Y" : "F";
                        blueCeStation2 = blueCeStation2Count == CardStatusType.Red ? "R" : blueCeStation2Count == CardStatusType.Yellow ? "Y" : "F";
                        blueCeStation3 = blueCeStation3Count == CardStatusType.Red ? "R" : blueCeStation3Count == CardStatusType.Yellow ? "Y" : "F";

                        // Team numbers, description and surrogate flags come from the schedule
                        // row, so all plays of one match repeat them; only PlayNumber and the card
                        // codes vary from play to play.
                        list.Add(new CardsViewModel()
                        {
                            Description = sdvm.Description,
                            MatchNumber = sdvm.MatchNumber,
                            PlayNumber = targetMatch.PlayNumber,
                            RedStation1TeamNumber = sdvm.RedStation1TeamNumber,
                            RedStation2TeamNumber = sdvm.RedStation2TeamNumber,
                            RedStation3TeamNumber = sdvm.RedStation3TeamNumber,
                            BlueStation1TeamNumber = sdvm.BlueStation1TeamNumber,
                            BlueStation2TeamNumber = sdvm.BlueStation2TeamNumber,
                            BlueStation3TeamNumber = sdvm.BlueStation3TeamNumber,
                            RedStation1CardMatch = redCmStation1,
                            RedStation1CardEffective = redCeStation1,
                            RedStation2CardMatch = redCmStation2,
                            RedStation2CardEffective = redCeStation2,
                            RedStation3CardMatch = redCmStation3,
                            RedStation3CardEffective = redCeStation3,
                            BlueStation1CardMatch = blueCmStation1,
                            BlueStation1CardEffective = blueCeStation1,
                            BlueStation2CardMatch = blueCmStation2,
                            BlueStation2CardEffective = blueCeStation2,
                            BlueStation3CardMatch = blueCmStation3,
                            BlueStation3CardEffective = blueCeStation3,
                            BlueStation1IsSurrogate = sdvm.BlueStation1IsSurrogate,
                            BlueStation2IsSurrogate = sdvm.BlueStation2IsSurrogate,
                            BlueStation3IsSurrogate = sdvm.BlueStation3IsSurrogate,
                            RedStation1IsSurrogate = sdvm.RedStation1IsSurrogate,
                            RedStation2IsSurrogate = sdvm.RedStation2IsSurrogate,
                            RedStation3IsSurrogate = sdvm.RedStation3IsSurrogate
                        });
                    }
                }             
            }
            // Rows are grouped by ascending match number and, within a match, by ascending play
            // number, because both loops iterate over sorted sequences.
            return list;
        }
    }
}
