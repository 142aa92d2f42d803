namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Each value equals its alliance count, so casting to int gives the count.
    /// </summary>
    public enum PlayoffSizeTypes
    {
        TwoAlliance = 2,
        FourAlliance =  4,
        SixAlliance = 6,
        EightAlliance = 8,
        SixteenAlliance = 16
    }

    public enum PlayoffSublevel
    {
        OctoFinal = 0,
        QuarterFinal = 1,
        SemiFinal = 2,
        Final = 3,
        PlayoffOutOfTournament = 4
    }
}
