/*
 * ESTOP bit flags per station, plus Arena at 64. The stations alone reach 63, and all seven flags
 * together make 127.
 */
using System;

namespace RALVIDOR.Base.Enums
{
    [Flags]
    public enum PLC_ESTOP_STATUS_Type
    {
        None = 0,
        BlueStation1 = 1,
        BlueStation2 = 2,
        BlueStation3 = 4,
        RedStation1 = 8,
        RedStation2 = 16,
        RedStation3 = 32,
        Arena = 64
    }
}
