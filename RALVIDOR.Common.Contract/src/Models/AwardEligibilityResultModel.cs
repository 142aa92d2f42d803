/*
 * Holds eligibility outcomes per team: one result object per team, listing for each award whether
 * the team is eligible and an optional note.
 */
using System;
using System.Collections.Generic;

namespace RALVIDOR.Common.Contract.Models
{
    public class AwardEligibilityResultModel
    {
        public Guid RALVIDORTeamId { get; set; }
        /// <summary>
        /// Starts null; whoever builds the result must create the list.
        /// </summary>
        public List<AwardEligibilityAwardResultModel> Awards { get; set; }
    }

    /// <summary>
    /// One award's verdict for the enclosing team, with Note free text alongside the flag.
    /// </summary>
    public class AwardEligibilityAwardResultModel
    {
        public Guid RALVIDORAwardId { get; set; }
        public bool IsEligible { get; set; }
        public string Note { get; set; }
    }
}
