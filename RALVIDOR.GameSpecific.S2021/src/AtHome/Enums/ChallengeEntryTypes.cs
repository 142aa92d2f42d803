namespace RALVIDOR.GameSpecific.S2021.AtHome.Enums
{
    /// <summary>
    /// The at-home challenges a team can enter, plus the team status record.
    /// </summary>
    public enum ChallengesTypes
    {
        InfiniteRechargeAtHome_Judging = 0,
        InfiniteRechargeAtHome_Skills = 1,
        GameDesignCompetition = 2,
        InnovationChallenge = 3,
        TeamRalvidorStatus = 4
    }

    /// <summary>
    /// State of a team's challenge entry; Unknown until the team starts it.
    /// </summary>
    public enum RALVIDOREntryState
    {
        Unknown = 0,
        InProgress = 1,
        Submitted = 2
    }

    /// <summary>
    /// Sync state of a challenge entry; only the default is named in code.
    /// </summary>
    public enum RALVIDORSyncState
    {
        Unknown = 0
    }
}
