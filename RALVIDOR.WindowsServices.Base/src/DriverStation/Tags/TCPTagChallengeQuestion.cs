using RALVIDOR.Common;
using Microsoft.Extensions.Logging;
using System;
using System.Text;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    /// <summary>
    /// Sends the authentication question and random value to the laptop. Send-only: setting
    /// SectionData throws.
    /// </summary>
    class TCPTagChallengeQuestion : TCPTagBase
    {
        public TCPTagChallengeQuestion()
        { }

        // information for sending to Laptop
        public string Question { get; set; }
        public ushort RandomValue { get; set; }

        public override byte[] SectionData
        {
            get
            {
                // It is defined here:
                // https://docs.wpilib.org/en/latest/docs/software/dashboards/driverstation-communications.html#tcp-packet-formats
                //  TCP Analog Authentication Question (from the RALVIDOR to the Driver Station)
                //  Byte (offset) 	    Contents description 	    Example
                //  0 (0)               Question string length. 	    0x0d
                //  1-13 (0-12) 	    Question string             "007216167770"
                //  14-15 (13-14) 	    Random Value number of 	    35921
                // Question: The RALVIDOR software will form a random question string to authenticate the laptop.

                byte[] buf = null;
                logger.LogInformation($"RandomValue:{RandomValue}");
                // Returns null when Question is blank or longer than MAX_STRING_LENGTH, so the
                // caller must handle a missing payload.
                if (!String.IsNullOrWhiteSpace(Question) && Question.Length <= MAX_STRING_LENGTH)
                {
                    // A 12-character question gives 15 bytes: length 12 at [0], text at [1..12],
                    // and the random value big-endian at [13..14].
                    buf = new byte[Question.Length + 1 + 2];
                    buf[0] = (byte)Question.Length;
                    // Encoding.ASCII writes one byte per character (non-ASCII becomes '?'), so
                    // offsets computed from Question.Length hold.
                    Encoding.ASCII.GetBytes(Question).CopyTo(buf, 1);
                    byte[] rndBytes = BitConverter.GetBytes(RandomValue);
                    Array.Reverse(rndBytes);
                    rndBytes.CopyTo(buf, Question.Length + 1);
                }
                return buf;
            }
            set
            {
                throw new NotImplementedException("TCPTagChallengeQuestion set SectionData not implemented");
            }
        }
    }

}
