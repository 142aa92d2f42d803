/*
 * Holds five single-winner awards for one at-home category and derives checks from them each time
 * a property is read. SpreadTheWealth compares the non-null team numbers against their distinct
 * count. ValidAwardSet requires four of the awards to have teams and treats the rookie award as
 * optional. AllWinners gathers the non-null winners that the invalid-entry flags are based on.
 * Nothing is cached, so each read reflects the current award fields.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.AwardAssignment
{
    public class AtHomeAwardAssignmentsIRH : AtHomeAwardAssignmentsBase
    {
        // if any of the following are set to null, indicates no winner selected
        public AwardWinner AutonomousAward { get; set; }
        public AwardWinner ExcellenceEngineeringAward { get; set; }
        public AwardWinner IndustrialDesignAward { get; set; }
        public AwardWinner QualityAward { get; set; }
        public AwardWinner RookieGameChangerAward { get; set; }

        /// <summary>
        /// Example: Autonomous 5, Quality 5 and the others null give 2 non-null numbers but 1
        /// distinct, so the result is false. If every award is null, the result is true.
        /// </summary>
        public bool SpreadTheWealth
        {
            get
            {
                List<int?> teamNumbersList = new List<int?>() { AutonomousAward?.TeamNumber, ExcellenceEngineeringAward?.TeamNumber, IndustrialDesignAward?.TeamNumber, QualityAward?.TeamNumber, RookieGameChangerAward?.TeamNumber };
                return teamNumbersList.Where(x => x.HasValue).Count() == teamNumbersList.Where(x => x.HasValue).Distinct().Count(); // all must be null or contain unique integer
            }
        }

        /// <summary>
        /// A RookieGameChangerAward that exists with a null TeamNumber fails the check, while a
        /// null rookie award passes. The other four awards must each be non-null and carry a team
        /// number.
        /// </summary>
        public bool ValidAwardSet => (AutonomousAward?.TeamNumber != null
            && ExcellenceEngineeringAward?.TeamNumber != null 
            && IndustrialDesignAward?.TeamNumber != null
            && QualityAward?.TeamNumber != null
            && (RookieGameChangerAward?.TeamNumber != null || RookieGameChangerAward == null));

        /// <summary>
        /// The order is autonomous, excellence engineering, industrial design, quality, rookie.
        /// Null awards are left out, so the list holds zero to five entries.
        /// </summary>
        public List<AwardWinner> AllWinners
        {
            get
            {
                List<AwardWinner> t = new List<AwardWinner>();
                if (AutonomousAward != null)
                {
                    t.Add(AutonomousAward);
                }
                if (ExcellenceEngineeringAward != null)
                {
                    t.Add(ExcellenceEngineeringAward);
                }
                if (IndustrialDesignAward != null)
                {
                    t.Add(IndustrialDesignAward);
                }
                if (QualityAward != null)
                {
                    t.Add(QualityAward);
                }
                if (RookieGameChangerAward != null)
                {
                    t.Add(RookieGameChangerAward);
                }

                return t;
            }
        }

        /// <summary>
        /// Any one winner flagged fully invalid makes this true; with no winners assigned it is
        /// false.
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
        /// Messages are joined in the same order as AllWinners, each followed by " -- ", which
        /// leaves a trailing separator whenever any message exists.
        /// </summary>
        public string InvalidEntryMessages
        {
            get
            {
                string t = string.Empty;
                if (AutonomousAward != null && !string.IsNullOrEmpty(AutonomousAward.EntryInvalidMessage))
                {
                    t += AutonomousAward.EntryInvalidMessage + " -- ";
                }
                if (ExcellenceEngineeringAward != null && !string.IsNullOrEmpty(ExcellenceEngineeringAward.EntryInvalidMessage))
                {
                    t += ExcellenceEngineeringAward.EntryInvalidMessage + " -- ";
                }
                if (IndustrialDesignAward != null && !string.IsNullOrEmpty(IndustrialDesignAward.EntryInvalidMessage))
                {
                    t += IndustrialDesignAward.EntryInvalidMessage + " -- ";
                }
                if (QualityAward != null && !string.IsNullOrEmpty(QualityAward.EntryInvalidMessage))
                {
                    t += QualityAward.EntryInvalidMessage + " -- ";
                }
                if (RookieGameChangerAward != null && !string.IsNullOrEmpty(RookieGameChangerAward.EntryInvalidMessage))
                {
                    t += RookieGameChangerAward.EntryInvalidMessage + " -- ";
                }
                return t;
            }
        }
    }
}
