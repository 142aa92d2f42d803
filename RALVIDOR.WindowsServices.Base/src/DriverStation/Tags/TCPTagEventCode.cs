/*
 * Serializes an event code for the laptop as one length byte followed by its ASCII bytes; a
 * 3-character code gives 4 bytes, starting with 3. A blank code, or one longer than
 * MAX_STRING_LENGTH, gives null, and setting SectionData throws.
 */
using RALVIDOR.Common;
using System.Text;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagEventCode : TCPTagBase
    {
        public TCPTagEventCode()
        { }

        // Event Code to send to the Laptop
        public string EventCode { get; set; }

        public override byte[] SectionData
        {
            get
            {
                byte[] buf = null;
                if (!string.IsNullOrWhiteSpace(EventCode) && EventCode.Length <= MAX_STRING_LENGTH)
                {
                    buf = new byte[EventCode.Length + 1];
                    buf[0] = (byte)EventCode.Length;
                    Encoding.ASCII.GetBytes(EventCode).CopyTo(buf, 1);
                }
                return buf;
            }
            set
            {
                throw new System.NotImplementedException("TCPTagEventCode set SectionData not implemented");
            }
        }
    }
}
