/*
 * Reads a team number from a 2-byte big-endian payload. Null is ignored, any other length throws
 * DriverStationServiceException, and reading SectionData throws.
 */
using RALVIDOR.Common;
using System;
using System.Linq;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagTeamNumber : TCPTagBase
    {
        public TCPTagTeamNumber()
        { }

        public int TeamNumber { get; set; }

        public override byte[] SectionData
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                if (value != null)
                {
                    if (value.Length == 2)
                    {
                        // The bytes are reversed in place in the caller's array; 0x0D 0x05 gives
                        // 3333.
                        Array.Reverse(value, 0, 2);
                        TeamNumber = BitConverter.ToUInt16(value, 0);
                    }
                    else
                    {
                        throw new DriverStationServiceException("TCPTagTeamNumber: Invalid SectionData length");
                    }
                }
            }
        }
    }
}
