/*
 * Holds one sampled log record for a station: its timestamp both as a DateTime and as a double,
 * match time, link, enable and e-stop flags, battery, packet counts, radio statistics, data rates
 * and laptop load. It is a plain settable class with no serialization attributes, and nothing here
 * keeps TimeStamp and TimeStampDouble in agreement; the code that fills it sets both.
 */
using System;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// Equivalent value to DataModel.Tables.RALVIDORLog with milleseconds
    /// </summary>
    public class RALVIDORLog
    {
        public DateTime TimeStamp { get; set; }

        public double TimeStampDouble { get; set; }

        public int MatchTime { get; set; }

        public bool Connection { get; set; }

        public bool LinkActive { get; set; }

        public bool RadioLink { get; set; }

        public bool RIOLink { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsAuto { get; set; }

        public bool IsBypassed { get; set; }

        public bool IsEstopped { get; set; }

        public bool Brownout { get; set; }

        public decimal Battery { get; set; }

        public byte AverageTripTime { get; set; }

        public int LostPackets { get; set; }

        public int SentPackets { get; set; }

        /// <summary>
        /// Nullable so a missing radio reading stays distinct from zero.
        /// </summary>
        public int? Signal { get; set; }

        public int? Noise { get; set; }

        public int SNR { get; set; }

        public int Inactivity { get; set; }

        public decimal? TxRate { get; set; }

        public int? TxMCS { get; set; }

        public int? TxMCSBandWidth { get; set; }

        public bool? TxVHT { get; set; }

        public int? TxVHTNSS { get; set; }

        public int TxPackets { get; set; }

        public decimal? RxRate { get; set; }

        public int? RxMCS { get; set; }

        public int? RxMCSBandWidth { get; set; }

        public bool? RxVHT { get; set; }

        public int? RxVHTNSS { get; set; }

        public int RxPackets { get; set; }

        public decimal DataRateTotal { get; set; }

        public decimal DataRateToRobot { get; set; }

        public decimal DataRateFromRobot { get; set; }

        /// <summary>
        /// Byte percentages can hold 0 to 255; nothing here limits them to 100.
        /// </summary>
        public byte LaptopCPUPercent { get; set; }

        public byte LaptopBatteryPercent { get; set; }
    }
}
