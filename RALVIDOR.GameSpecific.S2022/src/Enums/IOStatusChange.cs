using System;

namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Hub I/O bits of PLCIOStatusChangedData_GameSpecific: OppHub1 is the blue/far mini SCC,
    /// OppHub2 the red/near one, Acc the auto cycle controller, ExitHardware the hub exit link I/O.
    /// Callers test bits with (x &amp; flag) &gt; 0, hence long.
    /// </summary>
    [Flags]
    public enum IOStatusChange : long
    {
        AccLamp_Online = 1L << 0,
        OppHub1Lamp_Online = 1L << 1,
        OppHub2Lamp_Online = 1L << 2,
        ExitHardware_Online = 1L << 3
    }
}
