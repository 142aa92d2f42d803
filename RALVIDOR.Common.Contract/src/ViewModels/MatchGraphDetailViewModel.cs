/*
 * One log sample for a match graph: auto flag, match time, round trip, battery, data rate and
 * nullable signal and noise. DataMember has no Name here, so the property names themselves are the
 * serialized names.
 */
using RALVIDOR.Common.Base.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Contract.ViewModels
{
    [DataContract]
    public class MatchGraphDetailViewModel
    {
        [DataMember]
        public bool Auto { get; set; }

        [DataMember]
        public double MatchTime { get; set; }

        [DataMember]
        public decimal AverageRoundTrip { get; set; }

        [DataMember]
        public decimal Battery { get; set; }

        [DataMember]
        public decimal DataRateTotal { get; set; }

        [DataMember]
        public int? Signal { get; set; }

        [DataMember]
        public int? Noise { get; set; }
    }
}
