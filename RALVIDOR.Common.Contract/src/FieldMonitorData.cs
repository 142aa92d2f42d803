/*
 * Holds one station's live field-monitor snapshot as a data contract: team and position, link and
 * enable flags, battery, trip time, packet counts, radio statistics and data rates. Members
 * serialize under short names running P1 to P9, then PA to PZ, then doubled letters PAA to PHH,
 * which keeps payloads small. The Name strings, not the property names, form the wire contract, so
 * changing one breaks any reader that expects it.
 */
using RALVIDOR.Common.Base.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// DataContractSerializer writes only members marked DataMember, so a new property without the
    /// attribute is not sent.
    /// </summary>
    [DataContract]
    public class FieldMonitorData
    {
        [DataMember(Name="P1")]
        public AllianceType Alliance { get; set; }

        [DataMember(Name = "P2")]
        public StationType Station { get; set; }

        [DataMember(Name = "P3")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "P4")]
        public bool Connection { get; set; }
        
        [DataMember(Name = "P5")]
        public bool LinkActive { get; set; }

        [DataMember(Name = "P6")]
        public bool DSLinkActive { get; set; }

        [DataMember(Name = "P7")]
        public bool RadioLink { get; set; }

        [DataMember(Name = "P8")]
        public bool RIOLink { get; set; }

        [DataMember(Name = "P9")]
        public bool IsEnabled { get; set; }
        
        /// <summary>
        /// After P9 the names switch to single letters and after PZ to doubled letters; a new
        /// member needs a Name not already used in this list.
        /// </summary>
        [DataMember(Name = "PA")]
        public bool IsAuto { get; set; }

        [DataMember(Name = "PB")]
        public bool IsBypassed { get; set; }

        [DataMember(Name = "PC")]
        public bool IsEStopPressed { get; set; }

        [DataMember(Name = "PD")]
        public bool IsEStopped { get; set; }

        [DataMember(Name = "PE")]
        public decimal Battery { get; set; }

        [DataMember(Name = "PF")]
        public MonitorStatusType MonitorStatus { get; set; }

        [DataMember(Name = "PG")]
        public byte AverageTripTime { get; set; }        

        [DataMember(Name = "PH")]
        public int LostPackets { get; set; }

        /// <summary>
        /// Signal and Noise are nullable so an unavailable reading is sent as null rather than
        /// zero, while SNR below is always a plain int.
        /// </summary>
        [DataMember(Name = "PI")]
        public int? Signal { get; set; }

        [DataMember(Name = "PJ")]
        public int? Noise { get; set; }

        [DataMember(Name = "PK")]
        public int SNR { get; set; }

        [DataMember(Name = "PL")]
        public int Inactivity { get; set; }

        [DataMember(Name = "PM")] 
        public string MACAddress { get; set; }

        [DataMember(Name = "PN")] 
        public decimal? TxRate { get; set; }

        [DataMember(Name = "PO")] 
        public int? TxMCS { get; set; }

        [DataMember(Name = "PP")] 
        public int? TxMCSBandWidth { get; set; }

        [DataMember(Name = "PQ")] 
        public bool? TxVHT { get; set; }

        [DataMember(Name = "PR")] 
        public int? TxVHTNSS { get; set; }

        [DataMember(Name = "PS")] 
        public int TxPackets { get; set; }

        [DataMember(Name = "PT")] 
        public decimal? RxRate { get; set; }

        [DataMember(Name = "PU")] 
        public int? RxMCS { get; set; }

        [DataMember(Name = "PV")] 
        public int? RxMCSBandWidth { get; set; }

        [DataMember(Name = "PW")] 
        public bool? RxVHT { get; set; }

        [DataMember(Name = "PX")] 
        public int? RxVHTNSS { get; set; }

        [DataMember(Name = "PY")] 
        public int RxPackets { get; set; }

        [DataMember(Name = "PZ")] 
        public decimal DataRateTotal { get; set; }

        /// <summary>
        /// DataRateTotal is stored on its own; nothing here ties it to the sum of the to-robot and
        /// from-robot rates.
        /// </summary>
        [DataMember(Name = "PAA")] 
        public decimal DataRateToRobot { get; set; }

        [DataMember(Name = "PBB")]
        public decimal DataRateFromRobot { get; set; }


        [DataMember(Name = "PCC")]
        public BWUtilizationType BWUtilization { get; set; }
       

        [DataMember(Name = "PDD")]
        public WPAKeyStatusType WPAKeyStatus { get; set; }

        [DataMember(Name = "PEE")]
        public bool DriverStationIsOfficial { get; set; }

        [DataMember(Name = "PFF")]
        public DSStationStatus StationStatus { get; set; }

        [DataMember(Name = "PGG")]
        public bool Brownout { get; set; }

        [DataMember(Name = "PHH")]
        public string EStopSource { get; set; }

    }
}
