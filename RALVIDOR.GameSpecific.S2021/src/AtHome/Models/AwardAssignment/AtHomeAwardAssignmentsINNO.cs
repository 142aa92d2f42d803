/*
 * Holds the semifinalist award winners for one at-home category as a single list and checks it the
 * same way as the other at-home assignment classes. SpreadTheWealth tests that no team number
 * repeats, and ValidAwardSet tests that exactly four entries with team numbers are present.
 * AllWinners copies the list into a new one that the invalid-entry flags scan. All derived values
 * are recomputed on each read.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.AwardAssignment
{
    public class AtHomeAwardAssignmentsINNO : AtHomeAwardAssignmentsBase
    {
        // if any of the following are set to null, indicates no winner selected
        public List<AwardWinner> SemifinalistAward { get; set; }

        /// <summary>
        /// Null team numbers are dropped before the duplicate check. For example, 10, 20, null, 20
        /// gives 3 non-null against 2 distinct, so the result is false; a null or empty list gives
        /// true.
        /// </summary>
        public bool SpreadTheWealth
        {
            get
            {
                List<int?> teamNumbersList = new List<int?>();
                if (SemifinalistAward != null)
                {
                    foreach (AwardWinner aw in SemifinalistAward)
                    {
                        teamNumbersList.Add(aw.TeamNumber);
                    }
                }
                return teamNumbersList.Where(x => x.HasValue).Count() == teamNumbersList.Where(x => x.HasValue).Distinct().Count(); // all must be null or contain unique integer
            }
        }

        /// <summary>
        /// Requires a count of exactly four and then checks each of the four positions in turn, so
        /// a list of three or five fails even if every team number is set.
        /// </summary>
        public bool ValidAwardSet => (SemifinalistAward != null && SemifinalistAward.Count == 4
            && SemifinalistAward.First().TeamNumber != null && SemifinalistAward.Skip(1).First().TeamNumber != null
            && SemifinalistAward.Skip(2).First().TeamNumber != null && SemifinalistAward.Skip(3).First().TeamNumber != null);

        public List<AwardWinner> AllWinners
        {
            get
            {
                List<AwardWinner> t = new List<AwardWinner>();
                if (SemifinalistAward != null)
                {
                    t.AddRange(SemifinalistAward);
                }
                return t;
            }
        }

        public bool ContainsFullyInvalidEntries
        {
            get
            {
                return AllWinners.Where(x => x.EntryFullyInvalid).Count() > 0;
            }
        }

        public bool ContainsPartiallyInvalidEntries
        {
            get
            {
                return AllWinners.Where(x => x.EntryPartiallyInvalid).Count() > 0;
            }
        }

        public string InvalidEntryMessages
        {
            get
            {
                string t = string.Empty;
                if (SemifinalistAward != null)
                {
                    foreach (AwardWinner aw in SemifinalistAward)
                    {
                        if (!string.IsNullOrEmpty(aw.EntryInvalidMessage))
                        {
                            t += aw.EntryInvalidMessage + " -- ";
                        }
                    }
                }
                return t;
            }
        }
    }
}
