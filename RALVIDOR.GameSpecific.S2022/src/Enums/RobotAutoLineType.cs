namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Auto entry of one robot. Null means nothing was entered yet and fails score validation.
    /// </summary>
    public enum RobotAutoLineType
    {
        Null = 0,
        None = 1,
        Taxi = 2
    }
}
