/*
 * Flag bits naming which ScoringElementChangedData members changed, so one message can report
 * several changes at once; AutoFuelLow with AutoFuelHigh gives 0x18.
 */
using System;

namespace RALVIDOR.GameSpecific.S2017.Enums
{
    [System.Flags]
    public enum ScoringElementChangeType
    {
        None = 0x0,
        AutoRobot1Auto = 0x1,
        AutoRobot2Auto = 0x2,
        AutoRobot3Auto = 0x4,
        AutoFuelLow = 0x8,
        AutoFuelHigh = 0x10,
        TeleopFuelLow = 0x20,
        TeleopFuelHigh = 0x40,
        TouchpadNear = 0x80,
        TouchpadMiddle = 0x100,
        TouchpadFar = 0x200,
        Rotor1Engaged = 0x400,
        Rotor2Engaged = 0x800,
        Rotor3Engaged = 0x1000,
        Rotor4Engaged = 0x2000,
        Rotor1Auto = 0x4000,
        Rotor2Auto = 0x8000,
        /// <summary>
        /// This value needs bit 16, beyond a 16-bit range, so the enum must stay int-backed.
        /// </summary>
        SteamflowSpeed = 0x10000
    }
}
