namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Where a cargo ball left the hub: the four exits of the upper hub, then those of the lower
    /// hub. The manual scoring page posts these names.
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
        LowerHub_RedExit = 7
    }
}
