/*
 * Pairs one version string with its tag and a status for that version.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract
{
    public class RobotVersion
    {
        public TCPDSTags VersionTag { get; set; }
        public string Version { get; set; }
        public VersionStatus Status { get; set; }
    }
}
