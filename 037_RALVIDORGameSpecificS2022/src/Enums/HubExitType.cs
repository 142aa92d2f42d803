namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Where a cargo ball left the hub. The first eight are the four exits of the upper and of the
    /// lower hub (the manual scoring page posts these names); the goal names below them are the
    /// shot results the audience display also counts.
    /// </summary>
    public enum HubExitType
    {
        NearExit = 0,
        FarExit = 1,
        BlueExit = 2,
        RedExit = 3,
        LowerHub_NearExit = 4,
        LowerHub_FarExit = 5,
        LowerHub_BlueExit = 6,
        LowerHub_RedExit = 7,
        HighGoal = 8,
        HighGoalEarly = 9,
        HighGoalMissShot = 10,
        HighGoalMissed = 11,
        LowGoal = 12,
        LowGoalMissed = 13,
        LowGoalMissShot = 14,
        LowGoalOpposingColor = 15
    }
}
