/*
 * One bit per gear sensor, with blue in the low four bits and red above them, so Blue1 with Red1
 * gives 0x11.
 */
using System;

namespace RALVIDOR.GameSpecific.S2017.Enums
{
    [System.Flags]
    public enum FieldTestGearSensors
    {
        None = 0x0,
        Blue1 = 0x1,
        Blue2 = 0x2,
        Blue3 = 0x4,
        Blue4 = 0x8,
        Red1 = 0x10,
        Red2 = 0x20,
        Red3 = 0x40,
        Red4 = 0x80
    }
}
