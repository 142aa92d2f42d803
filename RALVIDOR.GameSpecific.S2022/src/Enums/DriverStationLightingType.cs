namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Driver station light scenes offered on the field test screen.
    /// </summary>
    public enum DriverStationLightingType
    {
        Disabled = 0,
        ScoreBalls = 1,
        HangerApproach = 2,
        Climb = 3,
        EnergizedRP = 4,
        DCMotorsDisabled = 5,
        DCMotorsEnabled = 6
    }
}
