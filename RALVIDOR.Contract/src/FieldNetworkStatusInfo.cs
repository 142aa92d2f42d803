/*
 * Holds the wireless link statistics for one team's station on the field network and serializes
 * them as a data contract with short wire names. The identity fields (alliance, station, team,
 * VLAN id) are set by the public constructor and have private setters, while the link measurements
 * stay publicly writable. Clone produces a new instance with every property copied.
 */
using System;
using System.Runtime.Serialization;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract {
    [DataContract]
    public class FieldNetworkStatusInfo : ICloneable {

        /// <summary>
        /// Lets Clone build an instance with an object initializer; outside code must go through
        /// the public constructor and supply the four identity values.
        /// </summary>
        private FieldNetworkStatusInfo() {
        }
        public FieldNetworkStatusInfo(AllianceType allianceParam, StationType stationParam, int teamNumberParam, int vlanIdParam) {
            this.Station = stationParam;
            this.Alliance = allianceParam;
            this.TeamNumber = teamNumberParam;
            this.VLANId = vlanIdParam;
        }
        /// <summary>
        /// Wire names run P1 to P9, then PA to PO; serialized data depends on these names, not on
        /// the property names, so changing a Name breaks existing payloads while renaming a
        /// property does not.
        /// </summary>
        [DataMember(Name = "P1")]
        public AllianceType Alliance { get; private set; }
        [DataMember(Name = "P2")]
        public StationType Station { get; private set; }
        [DataMember(Name = "P3")]
        public int TeamNumber { get; private set; } 
        [DataMember(Name = "P4")]
        public int VLANId { get; private set; }
        /// <summary>
        /// Signal, Noise and the rate, MCS, VHT and NSS fields are nullable and can carry null,
        /// whereas SNR, the packet counts and the three data-rate totals are zero when unset.
        /// </summary>
        [DataMember(Name = "P5")]
        public int? Signal { get; set; }
        [DataMember(Name = "P6")]
        public int? Noise { get; set; }
        [DataMember(Name = "P7")]
        public int SNR { get; set; }
        [DataMember(Name = "P8")]
        public string MACAddress { get; set; }
        [DataMember(Name = "P9")]
        public decimal? TxRate { get; set; }
        [DataMember(Name = "PA")]
        public int? TxMCS { get; set; }
        [DataMember(Name = "PB")]
        public int? TxMCSBandWidth { get; set; }
        [DataMember(Name = "PC")]
        public bool? TxVHT { get; set; }
        [DataMember(Name = "PD")]
        public int? TxVHTNSS { get; set; }
        [DataMember(Name = "PE")]
        public int TxPackets { get; set; }
        [DataMember(Name = "PF")]
        public decimal? RxRate { get; set; }
        [DataMember(Name = "PG")]
        public int? RxMCS { get; set; }
        [DataMember(Name = "PH")]
        public int? RxMCSBandWidth { get; set; }
        [DataMember(Name = "PI")]
        public bool? RxVHT { get; set; }
        [DataMember(Name = "PJ")]
        public int? RxVHTNSS { get; set; }
        [DataMember(Name = "PK")]
        public int RxPackets { get; set; }
        [DataMember(Name = "PL")]
        public decimal DataRateToRobot { get; set; }
        [DataMember(Name = "PM")]
        public decimal DataRateFromRobot { get; set; }
        [DataMember(Name = "PN")]
        public decimal DataRateTotal { get; set; }
        [DataMember(Name = "PO")]
        public BWUtilizationType BWUtilization { get; set; }
        /// <summary>
        /// Copies all 24 properties one by one; the private setters are reachable because the
        /// initializer runs inside the class. A property added to the class must also be added
        /// here, or clones will leave it at its default.
        /// </summary>
        public object Clone() {
            FieldNetworkStatusInfo outParam = new FieldNetworkStatusInfo {
                Alliance = this.Alliance,
                BWUtilization = this.BWUtilization,
                Station = this.Station,
                TeamNumber = this.TeamNumber,
                VLANId = this.VLANId,
                Signal = this.Signal,
                Noise = this.Noise,
                SNR = this.SNR,
                MACAddress = this.MACAddress,
                RxMCS = this.RxMCS,
                RxMCSBandWidth = this.RxMCSBandWidth,
                RxPackets = this.RxPackets,
                RxRate = this.RxRate,
                RxVHT = this.RxVHT,
                RxVHTNSS = this.RxVHTNSS,
                TxMCS = this.TxMCS,
                TxMCSBandWidth = this.TxMCSBandWidth,
                TxPackets = this.TxPackets,
                TxRate = this.TxRate,
                TxVHT = this.TxVHT,
                TxVHTNSS = this.TxVHTNSS,
                DataRateToRobot = this.DataRateToRobot,
                DataRateFromRobot = this.DataRateFromRobot,
                DataRateTotal = this.DataRateTotal
            };
            return outParam;
        }
    }
}
