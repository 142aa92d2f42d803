using System;

namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// Enum for the 2019 game which rocket a score is for
    /// </summary>
    public enum RocketType : int
    {
        /// <summary>
        /// Zero for the scoring-side rocket, one for the far side; values match the index order.
        /// </summary>
        RocketScoringSide = 0,
        RocketFarSide = 1
    }
}
