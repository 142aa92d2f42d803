using System;

namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Which members of a GameDetailsChangedData carry a new value; each flag is named after its
    /// member. Callers test with (x &amp; flag) &gt; 0, hence long.
    /// </summary>
    [Flags]
    public enum GameDetailsChangeType : long
    {
        Auto_Balls_Raw_High_Near = 1L << 0,
        Auto_Balls_Raw_High_Far = 1L << 1,
        Auto_Balls_Raw_High_Blue = 1L << 2,
        Auto_Balls_Raw_High_Red = 1L << 3,
        Auto_Balls_Raw_Low_Near = 1L << 4,
        Auto_Balls_Raw_Low_Far = 1L << 5,
        Auto_Balls_Raw_Low_Blue = 1L << 6,
        Auto_Balls_Raw_Low_Red = 1L << 7,
        Teleop_Balls_Raw_High_Near = 1L << 8,
        Teleop_Balls_Raw_High_Far = 1L << 9,
        Teleop_Balls_Raw_High_Blue = 1L << 10,
        Teleop_Balls_Raw_High_Red = 1L << 11,
        Teleop_Balls_Raw_Low_Near = 1L << 12,
        Teleop_Balls_Raw_Low_Far = 1L << 13,
        Teleop_Balls_Raw_Low_Blue = 1L << 14,
        Teleop_Balls_Raw_Low_Red = 1L << 15,
        Miscount_High_Near = 1L << 16,
        Miscount_High_Far = 1L << 17,
        Miscount_High_Blue = 1L << 18,
        Miscount_High_Red = 1L << 19,
        Miscount_Low_Near = 1L << 20,
        Miscount_Low_Far = 1L << 21,
        Miscount_Low_Blue = 1L << 22,
        Miscount_Low_Red = 1L << 23
    }
}
