using RALVIDOR.Common;
using Microsoft.Extensions.Logging;
using System;
using System.Text;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    /// <summary>
    /// Holds the laptop's authentication response; receive-only.
    /// </summary>
    class TCPTagChallengeResponse : TCPTagBase
    {
        public TCPTagChallengeResponse()
        {
        }
        //Information from the laptop.
        public string Response { get; set; }

        public override byte[] SectionData
        {
            get => throw new NotImplementedException();
            set
            {
                // This part is defined here:
                // https://docs.wpilib.org/en/latest/docs/software/dashboards/driverstation-communications.html#tcp-packet-formats
                // TCP Analog Authentication Response (from the Driver Station to the RALVIDOR)
                // Byte (offset) 	    Contents description 	                Example
                // 0 (0)               Response string length. 	                0x72
                // 1-17 (0-16) 	        String authentication response. 	        "eCwsubLaiXvmn9bxX"

                if (value != null)
                {
                    // Skips the leading length byte and decodes all remaining bytes; the length
                    // value itself is not checked. A null value leaves Response unchanged.
                    Response = new string(Encoding.ASCII.GetChars(value, 1, value.Length - 1));
                }
            }
        }
    }
}
