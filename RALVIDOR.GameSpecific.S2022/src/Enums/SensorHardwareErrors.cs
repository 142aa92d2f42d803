using System;

namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Which members of a HardwareErrorsChangedData carry a new value; each flag is named after
    /// its member. 40 flags, so the type is long.
    /// </summary>
    [Flags]
    public enum SensorHardwareErrors : long
    {
        Error_SensorA_High_Near = 1L << 0,
        Error_SensorA_High_Far = 1L << 1,
        Error_SensorA_High_Blue = 1L << 2,
        Error_SensorA_High_Red = 1L << 3,
        Error_SensorA_Low_Near = 1L << 4,
        Error_SensorA_Low_Far = 1L << 5,
        Error_SensorA_Low_Blue = 1L << 6,
        Error_SensorA_Low_Red = 1L << 7,
        Error_SensorB_High_Near = 1L << 8,
        Error_SensorB_High_Far = 1L << 9,
        Error_SensorB_High_Blue = 1L << 10,
        Error_SensorB_High_Red = 1L << 11,
        Error_SensorB_Low_Near = 1L << 12,
        Error_SensorB_Low_Far = 1L << 13,
        Error_SensorB_Low_Blue = 1L << 14,
        Error_SensorB_Low_Red = 1L << 15,
        Error_ColorSensor_High_Near = 1L << 16,
        Error_ColorSensor_High_Far = 1L << 17,
        Error_ColorSensor_High_Blue = 1L << 18,
        Error_ColorSensor_High_Red = 1L << 19,
        Error_ColorSensor_Low_Near = 1L << 20,
        Error_ColorSensor_Low_Far = 1L << 21,
        Error_ColorSensor_Low_Blue = 1L << 22,
        Error_ColorSensor_Low_Red = 1L << 23,
        Error_CsFault_High_Near = 1L << 24,
        Error_CsFault_High_Far = 1L << 25,
        Error_CsFault_High_Blue = 1L << 26,
        Error_CsFault_High_Red = 1L << 27,
        Error_CsFault_Low_Near = 1L << 28,
        Error_CsFault_Low_Far = 1L << 29,
        Error_CsFault_Low_Blue = 1L << 30,
        Error_CsFault_Low_Red = 1L << 31,
        Error_Miscount_High_Near = 1L << 32,
        Error_Miscount_High_Far = 1L << 33,
        Error_Miscount_High_Blue = 1L << 34,
        Error_Miscount_High_Red = 1L << 35,
        Error_Miscount_Low_Near = 1L << 36,
        Error_Miscount_Low_Far = 1L << 37,
        Error_Miscount_Low_Blue = 1L << 38,
        Error_Miscount_Low_Red = 1L << 39
    }
}
