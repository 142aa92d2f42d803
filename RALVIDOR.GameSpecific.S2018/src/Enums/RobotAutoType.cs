/*
 * Autonomous result for each robot in a signed byte: -1 is Unknown, 0 is None and 1 is AutoRun.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum RobotAutoType : SByte
    {
        Unknown = -1,
        None = 0,
        AutoRun = 1
    }
}
