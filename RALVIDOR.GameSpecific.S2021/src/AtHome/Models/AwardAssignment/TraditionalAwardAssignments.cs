/*
 * Holds the winners of the traditional awards for one area and region, with an optional district
 * mode. It derives some of the same values as the at-home assignment classes: AllWinners flattens
 * the lists and the single award into a new list, the two flags scan that list, and
 * InvalidEntryMessages joins the messages. It does not derive from the at-home base class and has
 * no duplicate-team or completeness check.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.AwardAssignment
{
    public class TraditionalAwardAssignments
    {
        public AwardAreaTypes AwardArea { get; set; }
        public AwardRegionTypes AwardRegion { get; set; }
        /// <summary>
        /// Nullable, so null means no mode set, which is distinct from the Unknown member.
        /// </summary>
        public AwardDistrictModeTypes? AwardDistrictMode { get; set; } // only used for DIST area

        public List<AwardWinner> ChairmansAward { get; set; }
        public List<AwardWinner> DeansListFinalistAward { get; set; }
        public AwardWinner WoodieFlowersFinalistAward { get; set; }
        public List<AwardWinner> VolunteerOfTheYearAward { get; set; }

        /// <summary>
        /// The order is chairman's, dean's list, the single Woodie Flowers entry, then volunteer of
        /// the year. Null lists or a null award are skipped, and empty lists add nothing.
        /// </summary>
        public List<AwardWinner> AllWinners
        {
            get
            {
                List<AwardWinner> t = new List<AwardWinner>();
                if (ChairmansAward != null)
                {
                    t.AddRange(ChairmansAward);
                }
                if (DeansListFinalistAward != null)
                {
                    t.AddRange(DeansListFinalistAward);
                }
                if (WoodieFlowersFinalistAward != null)
                {
                    t.Add(WoodieFlowersFinalistAward);
                }
                if (VolunteerOfTheYearAward != null)
                {
                    t.AddRange(VolunteerOfTheYearAward);
                }
                return t;
            }
        }

        /// <summary>
        /// True when any winner in AllWinners is flagged fully invalid, and false when no winners
        /// are set.
        /// </summary>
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

        /// <summary>
        /// Visits chairman's, dean's list and volunteer entries and then the single Woodie Flowers
        /// award last, so the message order differs from AllWinners. Each message gets a trailing "
        /// -- ", and no messages yield an empty string.
        /// </summary>
        public string InvalidEntryMessages
        {
            get
            {
                string t = string.Empty;
                if (ChairmansAward != null)
                {
                    foreach (AwardWinner aw in ChairmansAward)
                    {
                        if (!string.IsNullOrEmpty(aw.EntryInvalidMessage))
                        {
                            t += aw.EntryInvalidMessage + " -- ";
                        }
                    }
                }
                if (DeansListFinalistAward != null)
                {
                    foreach (AwardWinner aw in DeansListFinalistAward)
                    {
                        if (!string.IsNullOrEmpty(aw.EntryInvalidMessage))
                        {
                            t += aw.EntryInvalidMessage + " -- ";
                        }
                    }
                }
                if (VolunteerOfTheYearAward != null)
                {
                    foreach (AwardWinner aw in VolunteerOfTheYearAward)
                    {
                        if (!string.IsNullOrEmpty(aw.EntryInvalidMessage))
                        {
                            t += aw.EntryInvalidMessage + " -- ";
                        }
                    }
                }
                if (WoodieFlowersFinalistAward != null && !string.IsNullOrEmpty(WoodieFlowersFinalistAward.EntryInvalidMessage))
                {
                    t += WoodieFlowersFinalistAward.EntryInvalidMessage + " -- ";
                }
                return t;
            }
        }
    }
}
