/*
 * Builds driver-station TCP tags. The static factory picks a concrete tag class from a TCPDSTags
 * value and stamps it with that tag type, and each subclass supplies its payload through
 * SectionData. TagData then puts a three-byte header in front of that payload: a big-endian 16-bit
 * length, then the tag type byte. Because TagType has a private setter, only the factory here can
 * assign it, so a subclass constructed directly keeps the enum's default value.
 */
using RALVIDOR.Common.Base.Enums;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    /// <summary>
    /// Base for the TCP tags; each subclass decides how its fields map to the payload bytes in
    /// SectionData.
    /// </summary>
    public abstract class TCPTagBase
    {
        /// <summary>
        /// Each instance creates its own NLog-backed logger under the TCPTagBase category, so
        /// subclasses log under the base class name rather than their own.
        /// </summary>
        public TCPTagBase() { logger = new NLogLoggerFactory().CreateLogger<TCPTagBase>(); }

        protected ILogger logger { get; private set; }
        public TCPDSTags TagType { get; private set; }
        /// <summary>
        /// Payload only, without the header; TagData reads it once per call, and a null value gives
        /// a header-only tag.
        /// </summary>
        public abstract byte[] SectionData { get; set; }

        /// <summary>
        /// It is a security risk to have any user input be the length of the summation for the allocation, so I need to set a maximum count
        /// </summary>
        protected static int MAX_STRING_LENGTH = 255;

        public byte[] TagData
        {
            get
            {
                byte[] data = SectionData;
                byte[] result;
                if (data != null)
                {
                    // The length counts the type byte plus the payload, not the two length bytes:
                    // a 4-byte payload gives a 7-byte result starting 0x00 0x05. The ushort cast
                    // wraps for payloads over 65534 bytes.
                    result = new byte[data.Length + 3]; // U16 length and the TagType
                    byte[] tagLength = System.BitConverter.GetBytes((ushort)(data.Length + 1));
                    // BitConverter uses host byte order; reversing puts the high byte first on a
                    // little-endian host.
                    System.Array.Reverse(tagLength);
                    tagLength.CopyTo(result, 0);
                    result[2] = (byte)TagType;
                    data.CopyTo(result, 3);
                }
                else
                {   // We just have the header
                    // A header-only tag is three bytes whose length is 1, counting just the type
                    // byte.
                    result = new byte[3]; // U16 length and the TagType
                    byte[] tagLength = System.BitConverter.GetBytes((ushort)1);
                    System.Array.Reverse(tagLength);
                    tagLength.CopyTo(result, 0);
                    result[2] = (byte)TagType;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns null for any tag value not matched below, so callers must check the result
        /// before use.
        /// </summary>
        public static TCPTagBase CreateTCPTagObject(TCPDSTags tagParam)
        {
            TCPTagBase result = null;
            switch (tagParam)
            {
                // The WPILib, RIO, DS, PDP, PCM, CANJag, CANTalon and third-party device version
                // tags all use TCPTagVersion and differ only in the TagType set here.
                case TCPDSTags.WPILibVersion:
                    result = new TCPTagVersion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.RIOVersion:
                    result = new TCPTagVersion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.ChallengeQuestion:
                    result = new TCPTagChallengeQuestion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.ChallengeResponse:
                    result = new TCPTagChallengeResponse()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.DSVersion:
                    result = new TCPTagVersion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.ErrorAndEventData:
                    result = new TCPTagErrorAndEventData()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.EventCode:
                    result = new TCPTagEventCode()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.LogData:
                    result = new TCPTagLogData()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.PDPVersion:
                    result = new TCPTagVersion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.PCMVersion:
                    result = new TCPTagVersion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.CANJagVersion:
                    result = new TCPTagVersion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.StationInfo:
                    result = new TCPTagStationInfo()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.TeamNumber:
                    result = new TCPTagTeamNumber()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.UsageData:
                    result = new TCPTagUsageData()
                    {
                        TagType = tagParam
                    };
                    break;
                // CANTalonVersion falls through to ThirdPartyDeviceVersion, so both build a
                // TCPTagVersion that keeps its own tag type.
                case TCPDSTags.CANTalonVersion:
                case TCPDSTags.ThirdPartyDeviceVersion:
                    result = new TCPTagVersion()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.DSPing:
                    result = new TCPTagDSPing()
                    {
                        TagType = tagParam
                    };
                    break;
                case TCPDSTags.GameSpecificData:
                    result = new TCPTagGameSpecificData()
                    {
                        TagType = tagParam
                    };
                    break;
            }
            return result;
        }
    }
}
