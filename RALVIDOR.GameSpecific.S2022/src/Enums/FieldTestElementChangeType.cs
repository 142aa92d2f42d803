using System;

namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Which members of a FieldTestElementChangedData carry a new value.
    /// </summary>
    [Flags]
    public enum FieldTestElementChangeType : long
    {
        MotorLowerChanged = 1L << 0,
        MotorUpperChanged = 1L << 1,
        ColorSensor_High_Near_Changed = 1L << 2,
        ColorSensor_High_Far_Changed = 1L << 3,
        ColorSensor_High_Blue_Changed = 1L << 4,
        ColorSensor_High_Red_Changed = 1L << 5,
        ColorSensor_Low_Near_Changed = 1L << 6,
        ColorSensor_Low_Far_Changed = 1L << 7,
        ColorSensor_Low_Blue_Changed = 1L << 8,
        ColorSensor_Low_Red_Changed = 1L << 9
    }
}
