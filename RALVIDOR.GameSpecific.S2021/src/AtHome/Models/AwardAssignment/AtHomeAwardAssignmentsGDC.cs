/*
 * Holds the winners chosen for one set of at-home design awards and checks the selection; each
 * award is a single AwardWinner except the engineering design award, which is a list.
 * SpreadTheWealth reports whether any team number repeats across the set, and ValidAwardSet
 * reports whether every required award has a team. AllWinners flattens the assigned winners into
 * one list, which the invalid-entry flags scan, and InvalidEntryMessages joins the per-winner
 * messages. The derived properties recompute from the current award fields on each read, so
 * nothing is cached and results follow later changes.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.AwardAssignment
{
    public class AtHomeAwardAssignmentsGDC : AtHomeAwardAssignmentsBase
    {
        // if any of the following are set to null, indicates no winner selected
        public AwardWinner ConceptAward { get; set; }
        public AwardWinner DesignersAward { get; set; }
        public AwardWinner ImageryAward { get; set; }
        public AwardWinner CreativityAward { get; set; }
        public List<AwardWinner> EngineeringDesignAward { get; set; }
        public AwardWinner RookieDesignAward { get; set; }

        /// <summary>
        /// Collects the five single-award team numbers, nulls included, plus each engineering
        /// winner's number. It then compares the count of non-null numbers with the count of
        /// distinct ones. Example: 100, 200, null, 100 gives 3 non-null but 2 distinct, so the
        /// result is false. An all-null or empty set gives 0 == 0, so the result is true. A null
        /// element inside the engineering list throws NullReferenceException when its TeamNumber is
        /// read.
        /// </summary>
        public bool SpreadTheWealth
        {
            get
            {
                List<int?> teamNumbersList = new List<int?>() { ConceptAward?.TeamNumber, DesignersAward?.TeamNumber, ImageryAward?.TeamNumber, CreativityAward?.TeamNumber, RookieDesignAward?.TeamNumber };
                if (EngineeringDesignAward != null)
                {
                    foreach (AwardWinner aw in EngineeringDesignAward)
                    {
                        teamNumbersList.Add(aw.TeamNumber);
                    }
                }

                return teamNumbersList.Where(x => x.HasValue).Count() == teamNumbersList.Where(x => x.HasValue).Distinct().Count(); // all must be null or contain unique integer
            }
        }

        /// <summary>
        /// True only when the concept, designers, imagery and creativity awards each have a team
        /// number, the engineering list has exactly two entries and both carry team numbers, and
        /// the rookie award is either absent or has a team. A rookie winner that is present but has
        /// a null TeamNumber makes the set invalid, while a missing rookie winner does not.
        /// Duplicate teams are not checked here; SpreadTheWealth covers that.
        /// </summary>
        public bool ValidAwardSet => (ConceptAward?.TeamNumber != null
            && DesignersAward?.TeamNumber != null
            && ImageryAward?.TeamNumber != null
            && CreativityAward?.TeamNumber != null
            && EngineeringDesignAward != null && EngineeringDesignAward.Count == 2 && EngineeringDesignAward.First().TeamNumber != null && EngineeringDesignAward.Skip(1).First().TeamNumber != null
            && (RookieDesignAward?.TeamNumber != null || RookieDesignAward == null));

        /// <summary>
        /// Builds a new list on each read and skips null single awards. The order is concept,
        /// designers, imagery, creativity, rookie, then the engineering entries, which differs from
        /// the order InvalidEntryMessages uses. Adding to the returned list does not change this
        /// object, though the winners are the same instances.
        /// </summary>
        public List<AwardWinner> AllWinners
        {
            get
            {
                List<AwardWinner> t = new List<AwardWinner>();
                if (ConceptAward != null)
                {
                    t.Add(ConceptAward);
                }
                if (DesignersAward != null)
                {
                    t.Add(DesignersAward);
                }
                if (ImageryAward != null)
                {
                    t.Add(ImageryAward);
                }
                if (CreativityAward != null)
                {
                    t.Add(CreativityAward);
                }
                if (RookieDesignAward != null)
                {
                    t.Add(RookieDesignAward);
                }
                if (EngineeringDesignAward != null)
                {
                    t.AddRange(EngineeringDesignAward);
                }
                return t;
            }
        }

        /// <summary>
        /// True when at least one assigned winner has EntryFullyInvalid set, and false when no
        /// winners are assigned. The flag is read from each winner as stored, not computed here.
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
        /// Appends each non-empty message followed by " -- ", so the result keeps a trailing
        /// separator; for example, two messages A and B give "A -- B -- ", and no messages give an
        /// empty string. Engineering entries are visited before the rookie award here.
        /// </summary>
        public string InvalidEntryMessages
        {
            get
            {
                string t = string.Empty;
                if (ConceptAward != null && !string.IsNullOrEmpty(ConceptAward.EntryInvalidMessage))
                {
                    t += ConceptAward.EntryInvalidMessage + " -- ";
                }
                if (DesignersAward != null && !string.IsNullOrEmpty(DesignersAward.EntryInvalidMessage))
                {
                    t += DesignersAward.EntryInvalidMessage + " -- ";
                }
                if (ImageryAward != null && !string.IsNullOrEmpty(ImageryAward.EntryInvalidMessage))
                {
                    t += ImageryAward.EntryInvalidMessage + " -- ";
                }
                if (CreativityAward != null && !string.IsNullOrEmpty(CreativityAward.EntryInvalidMessage))
                {
                    t += CreativityAward.EntryInvalidMessage + " -- ";
                }
                if (EngineeringDesignAward != null)
                {
                    foreach (AwardWinner aw in EngineeringDesignAward)
                    {
                        if (!string.IsNullOrEmpty(aw.EntryInvalidMessage))
                        {
                            t += aw.EntryInvalidMessage + " -- ";
                        }
                    }
                }
                if (RookieDesignAward != null && !string.IsNullOrEmpty(RookieDesignAward.EntryInvalidMessage))
                {
                    t += RookieDesignAward.EntryInvalidMessage + " -- ";
                }
                return t;
            }
        }
    }
}
