/*
 * Serializable data contract pairing a team number with that team's WPA key.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class WPAKeyExport
    {
        [DataMember]
        public int TeamNumber { get; set; }
        [DataMember]
        public string WPAKey { get; set; }
    }
}
