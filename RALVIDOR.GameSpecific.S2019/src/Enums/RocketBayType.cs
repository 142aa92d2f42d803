namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// Positions of each bay on the rocket, arrangement NOT inverted for far side
    /// </summary>
    public enum RocketBayType : int
    {
        /// <summary>
        /// Zero-based bay index; the far-side rocket uses the same numbering without mirroring.
        /// </summary>
        TopLeft = 0,
        TopRight = 1,
        MidLeft = 2,
        MidRight = 3,
        LowLeft = 4,
        LowRight = 5
    }
}
