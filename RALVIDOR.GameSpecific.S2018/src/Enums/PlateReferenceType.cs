/*
 * Used for the plate sensor readings in IFieldTestPLC, in a signed byte, with None at zero and
 * Error at 3.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum PlateReferenceType : SByte
    {
        None = 0,
        NearPlate = 1,
        FarPlate = 2,
        Error = 3
    }
}
