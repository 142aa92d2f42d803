namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Colour a hub exit's colour sensor reports for a cargo ball; None when no ball was seen.
    /// </summary>
    public enum ColorSensorColorType
    {
        None = 0,
        Red = 1,
        Blue = 2
    }
}
