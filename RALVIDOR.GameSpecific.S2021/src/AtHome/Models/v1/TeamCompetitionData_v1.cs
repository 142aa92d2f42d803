/*
 * Version 1 payload of a team's competition data. It holds session and login details,
 * submission-system credentials and one state object per challenge. Derived checks on the judging
 * and skills entry states express the skills prerequisites.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.v1
{
    public class TeamCompetitionData_v1
    {
        public string AccessToken { get; set; }

        public Guid SessionToken { get; set; }

        public string SessionIp { get; set; }

        public DateTime? SessionLogin { get; set; }

        public DateTime? LastLogin { get; set; }

        public SubmissionSystemCredentials AwardForceCredentials { get; set; }

        /// <summary>
        /// Counts as generated only when a credentials object exists with a non-empty user slug. A
        /// password alone is not enough.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool AwardForceCredentialsGenerated => this.AwardForceCredentials != null && !String.IsNullOrEmpty(this.AwardForceCredentials.UserSlugId);

        public InfiniteRechargeHomeJudging IRH_Judging { get; set; }

        public InfiniteRechargeHomeSkills IRH_Skills { get; set; }

        public GameDesignChallenge GameDesign { get; set; }

        public InnovationChallenge Innovation { get; set; }

        public string RALVIDORStatusEntrySlug { get; set; }

        public DateTime? LastTeamRequestedAwardForceSync { get; set; }

        /// <summary>
        /// Met when the judging entry is in progress or submitted. A null IRH_Judging makes both
        /// comparisons false, so the check fails.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasMetSkillsOptInPrerequisite => (this.IRH_Judging?.EntryStatus == RALVIDOREntryState.InProgress || this.HasMetSkillsSubmissionPrerequisite);

        [Newtonsoft.Json.JsonIgnore]
        public bool HasMetSkillsSubmissionPrerequisite => (this.IRH_Judging?.EntryStatus == RALVIDOREntryState.Submitted);

        /// <summary>
        /// Met when the skills entry is neither in progress nor submitted. A null IRH_Skills makes
        /// both != comparisons true, so the check passes.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasMetSkillsOptInPrerequisite_Unofficial => (this.IRH_Skills?.EntryStatus != RALVIDOREntryState.InProgress && this.IRH_Skills?.EntryStatus != RALVIDOREntryState.Submitted);
    }
}
