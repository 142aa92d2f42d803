/*
 * Data contract for an access point's 5 GHz and 2.4 GHz channel, rate, width, SSID and status
 * values plus firmware version. Only properties marked DataMember are serialized, so a new
 * property needs the attribute to be sent.
 */
using RALVIDOR.Base.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class AccessPointStatus
    {
        [DataMember]
        public AccessPointChannelsType_5GHz Channel_5GHz { get; set; }

        [DataMember]
        public AccessPointMinRates MinRate_5GHz { get; set; }

        [DataMember]
        public AccessPointChannelsType_24GHz Channel_24GHz { get; set; }

        [DataMember]
        public AccessPointFrequenciesType_5GHz Width_5GHz { get; set; }

        [DataMember]
        public string Status_24GHz { get; set; }
        [DataMember]
        public string SSID_24GHz { get; set; }
        [DataMember]
        public string Status_5GHz { get; set; }
        [DataMember]
        public string FirmwareVersion { get; set; }
    }
}
