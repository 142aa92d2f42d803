/*
 * Serializes game-specific data for the laptop as a length byte followed by its ASCII bytes, the
 * same layout as TCPTagEventCode. Null, whitespace-only, or text longer than MAX_STRING_LENGTH
 * gives null instead of a buffer, and setting SectionData throws.
 */
using RALVIDOR.Common;
using System;
using System.Text;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagGameSpecificData : TCPTagBase
    {
        public TCPTagGameSpecificData()
        { }

        // Game Data from RALVIDOR to send to the Laptop
        public string GameSpecificData { get; set; }

        public override byte[] SectionData
        {
            get
            {
                byte[] buf = null;
                if (!String.IsNullOrWhiteSpace(GameSpecificData) && GameSpecificData.Length <= MAX_STRING_LENGTH)
                {
                    buf = new byte[GameSpecificData.Length + 1];
                    buf[0] = (byte)GameSpecificData.Length;
                    Encoding.ASCII.GetBytes(GameSpecificData).CopyTo(buf, 1);
                }
                return buf;
            }
            set
            {
                throw new NotImplementedException("TCPTagEventCode set SectionData not implemented");
            }
        }
    }

}
