/*
 * Follows the TCP tag scheme for UDP tags. CreateUDPTagObject maps a UDPDSTags value to a concrete
 * class and sets its type, and TagData prefixes the subclass payload with a one-byte length and
 * the type byte. Tag values outside the four handled cases yield null.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Logging;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    public abstract class UDPTagBase
    {
        /// <summary>
        /// The logger comes from the shared RALVIDORLogging factory under the UDPTagBase category.
        /// </summary>
        public UDPTagBase() { logger = RALVIDORLogging.LoggerFactory.CreateLogger<UDPTagBase>(); }

        protected ILogger logger { get; private set; }
        public UDPDSTags TagType { get; private set; }

        public abstract byte[] SectionData { get; set; }
        public byte[] TagData
        {
            get
            {
                byte[] data = SectionData;
                byte[] result;
                if (data != null)
                {
                    result = new byte[data.Length + 2];
                    // The length byte counts the type byte plus the payload: a 3-byte payload
                    // gives {4, type, ...}. Payloads over 254 bytes wrap in the byte cast.
                    result[0] = (byte)(data.Length + 1);
                    result[1] = (byte)TagType;
                    data.CopyTo(result, 2);
                }
                else
                {   // We just have the header
                    result = new byte[2];
                    // A header-only tag has length 1, counting only the type byte.
                    result[0] = 1;
                    result[1] = (byte)TagType;
                }
                return result;
            }
        }

        public static UDPTagBase CreateUDPTagObject(UDPDSTags tagParam)
        {
            UDPTagBase result = null;
            switch (tagParam)
            {
                case UDPDSTags.CommsMetrics:
                    result = new UDPTagCommsMetrics()
                    {
                        TagType = tagParam
                    };
                    break;
                case UDPDSTags.FieldRadioMetrics:
                    result = new UDPTagFieldRadioMetrics()
                    {
                        TagType = tagParam
                    };
                    break;
                case UDPDSTags.LaptopInfo:
                    result = new UDPTagLaptopInfo()
                    {
                        TagType = tagParam
                    };
                    break;
                case UDPDSTags.PDInfo:
                    result = new UDPTagPDInfo()
                    {
                        TagType = tagParam
                    };
                    break;
            }
            return result;
        }
    }
}
