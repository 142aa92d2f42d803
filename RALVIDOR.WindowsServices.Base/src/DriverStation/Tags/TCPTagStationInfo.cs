/*
 * Builds the 2-byte station info payload for the laptop: a station byte with the same Red and Blue
 * mapping as DSControlRequest, then the DSStationStatus value. An alliance other than Red or Blue
 * leaves the station byte at 0, and setting SectionData throws.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagStationInfo : TCPTagBase
    {
        public TCPTagStationInfo()
        { }
        // information for sending to Laptop
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public DSStationStatus StationStatus { get; set; }

        public override byte[] SectionData
        {
            get
            {
                byte[] buf = new byte[2];
                switch (Alliance)
                {
                    case AllianceType.Red:
                        // A Station whose integer value is 1 maps to 0 for Red and 3 for Blue.
                        buf[0] = (byte)((int)Station - 1);
                        break;
                    case AllianceType.Blue:
                        buf[0] = (byte)((int)Station + 2);
                        break;
                    default:
                        break;
                }
                buf[1] = (byte)StationStatus;
                return buf;
            }
            set
            {
                throw new System.NotImplementedException("TCPTagStationInfo set SectionData not implemented");
            }
        }
    }
}
