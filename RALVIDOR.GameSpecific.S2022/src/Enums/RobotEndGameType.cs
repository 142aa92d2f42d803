namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Hangar rung a robot ended on. Null means nothing was entered yet and fails score validation.
    /// </summary>
    public enum RobotEndGameType
    {
        Null = 0,
        None = 1,
        LowRung = 2,
        MidRung = 3,
        HighRung = 4,
        Traversal = 5
    }
}
