/*
 * Enumerations naming application kinds, playoff bracket sizes and playoff rounds.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AppTypes
    {
        None,
        FTA,
        FTAReadOnly,
        RALVIDOR,
        Audience
    }
    public enum PlayoffSizeTypes
    {
        /// <summary>
        /// Each value equals its alliance count, so casting EightAlliance to int gives 8.
        /// </summary>
        TwoAlliance = 2,
        FourAlliance = 4,
        SixAlliance = 6,
        EightAlliance = 8,
        SixteenAlliance = 16
    }
    public enum PlayoffSublevel
    {
        /// <summary>
        /// Implicit values run 0 to 3, earliest round first.
        /// </summary>
        OctoFinal,      // Round of 16
        QuarterFinal,   // Round of 8
        SemiFinal,      // Round of 4
        Final,          // Final match
    }
}
