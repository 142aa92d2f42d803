/*
 * A receive-only keep-alive tag: setting SectionData only logs a trace message and ignores the
 * bytes, and reading it throws.
 */
using RALVIDOR.Common;
using Microsoft.Extensions.Logging;
using System;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagDSPing : TCPTagBase
    {
        public TCPTagDSPing() { }

        public override byte[] SectionData
        {
            get => throw new NotImplementedException();
            set { logger.LogTrace("Received DSPing packet"); }
        }
    }

}
