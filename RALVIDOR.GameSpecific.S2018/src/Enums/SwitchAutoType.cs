/*
 * Autonomous switch ownership state in a signed byte: -1 is Unknown, 0 is None and 1 is Ownership.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum SwitchAutoType : SByte
    {
        Unknown = -1,
        None = 0,
        Ownership = 1
    }
}
