using System;

namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Which members of a ScoringElementChangedData carry a new value; each flag is named after
    /// its member. Callers test with (x &amp; flag) &gt; 0, so the type is long (no flag on the sign bit).
    /// </summary>
    [Flags]
    public enum ScoringElementChangeType : long
    {
        Auto_Balls_Total_High = 1L << 0,
        Auto_Balls_Total_Low = 1L << 1,
        Teleop_Balls_Total_High = 1L << 2,
        Teleop_Balls_Total_Low = 1L << 3,
        Auto_Balls_High_Near = 1L << 4,
        Auto_Balls_High_Far = 1L << 5,
        Auto_Balls_High_Blue = 1L << 6,
        Auto_Balls_High_Red = 1L << 7,
        Auto_Balls_Low_Near = 1L << 8,
        Auto_Balls_Low_Far = 1L << 9,
        Auto_Balls_Low_Blue = 1L << 10,
        Auto_Balls_Low_Red = 1L << 11,
        Teleop_Balls_High_Near = 1L << 12,
        Teleop_Balls_High_Far = 1L << 13,
        Teleop_Balls_High_Blue = 1L << 14,
        Teleop_Balls_High_Red = 1L << 15,
        Teleop_Balls_Low_Near = 1L << 16,
        Teleop_Balls_Low_Far = 1L << 17,
        Teleop_Balls_Low_Blue = 1L << 18,
        Teleop_Balls_Low_Red = 1L << 19,
        AutoLine_Robot1 = 1L << 20,
        AutoLine_Robot2 = 1L << 21,
        AutoLine_Robot3 = 1L << 22,
        Endgame_Robot1 = 1L << 23,
        Endgame_Robot2 = 1L << 24,
        Endgame_Robot3 = 1L << 25,
        Auto_Cargo_Achieved = 1L << 26,
        Cargo_Bonus_Achieved = 1L << 27,
        State_MotorHigh = 1L << 28,
        State_MotorLow = 1L << 29
    }
}
