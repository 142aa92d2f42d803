/*
 * View model for one driver station on the field monitor display. It identifies the station by
 * alliance, station and team, and holds link state, battery, wireless radio statistics and data
 * rates.
 */
using System.Collections.ObjectModel;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFieldMonitorDataViewModel
    {
        /// <summary>
        /// Takes a whole FieldMonitorData sample; the settable properties below expose the same
        /// kind of values individually.
        /// </summary>
        void UpdateFromFieldMonitorData(FieldMonitorData param);

        /// <summary>
        /// Loading and loaded are separate flags, so implementations must keep the two consistent
        /// themselves.
        /// </summary>
        bool IsLoading { get; set; }

        bool IsLoaded { get; set; }

        AllianceType Alliance { get; set; }

        StationType Station { get; set; }

        int TeamNumber { get; set; }

        bool Connection { get; set; }

        bool LinkActive { get; set; }

        bool DSLinkActive { get; set; }

        bool RadioLink { get; set; }

        bool RIOLink { get; set; }

        bool IsBypassed { get; set; }

        bool DriverStationIsOfficial { get; set; }

        DSStationStatus StationStatus { get; set; }

        decimal Battery { get; set; }

        bool Brownout { get; set; }

        /// <summary>
        /// An ObservableCollection raises change notifications, so bound views update when samples
        /// are added or removed.
        /// </summary>
        ObservableCollection<FieldMonitorData> SparklineData { get; set; }

        MonitorStatusType MonitorStatus { get; set; }

        int AverageTripTime { get; set; }

        int LostPackets { get; set; }

        string MACAddress { get; set; }

        /// <summary>
        /// Signal and Noise are nullable, so they can be absent, but SNR is a plain int and always
        /// has a value.
        /// </summary>
        int? Signal { get; set; }

        int? Noise { get; set; }

        int SNR { get; set; }

        int Inactivity { get; set; }

        /// <summary>
        /// The transmit rate and MCS details are nullable, while TxPackets is always an int.
        /// </summary>
        decimal? TxRate { get; set; }

        int? TxMCS { get; set; }

        int? TxMCSBandWidth { get; set; }

        bool? TxVHT { get; set; }

        int? TxVHTNSS { get; set; }

        int TxPackets { get; set; }

        decimal? RxRate { get; set; }

        int? RxMCS { get; set; }

        int? RxMCSBandWidth { get; set; }

        bool? RxVHT { get; set; }

        int? RxVHTNSS { get; set; }

        int RxPackets { get; set; }

        /// <summary>
        /// Total, to-robot and from-robot data rates are held as separate decimals and are not
        /// computed from one another here.
        /// </summary>
        decimal DataRateTotal { get; set; }

        decimal DataRateToRobot { get; set; }

        decimal DataRateFromRobot { get; set; }

        BWUtilizationType BWUtilization { get; set; }
    }
}
