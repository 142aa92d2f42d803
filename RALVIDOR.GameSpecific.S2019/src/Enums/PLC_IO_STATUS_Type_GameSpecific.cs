using System;

namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// Flags: a status value can report both bits at once, for example 3 for CargoShipIo plus
    /// ResetArenaResult.
    /// </summary>
    [Flags]
    public enum PLC_IO_STATUS_Type_GameSpecific : int
    {
        /// <summary>
        /// Not sure why you're here...
        /// </summary>
        None = 0,
        CargoShipIo = 1,
        ResetArenaResult = 2
    }
}
