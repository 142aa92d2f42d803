/*
 * Declares one timestamped row of a match log: match time, robot state flags, link and packet
 * counts, battery and brownout, and radio signal and rate values.
 */
using System;

namespace RALVIDOR.Contract.Interfaces.Azure.ViewItems
{
    public interface IWebMatchShowLogViewItem
    {
        DateTime TimeStamp { get; set; }
        /// <summary>
        /// MatchTimeBase is a Double while MatchTime is an Int32, so the two fields do not share a
        /// type.
        /// </summary>
        Double MatchTimeBase { get; set; }
        Int32 MatchTime { get; set; }
        Boolean Auto { get; set; }
        Boolean DSLinkActive { get; set; }
        Boolean Enabled { get; set; }
        Boolean EStopPressed { get; set; }
        Boolean LinkActive { get; set; }
        Boolean RadioLink { get; set; }
        Boolean RIOLink { get; set; }
        Int32 AverageTripTime { get; set; }
        Int32 LostPackets { get; set; }
        Int32 SentPackets { get; set; }
        Decimal Battery { get; set; }
        Boolean Brownout { get; set; }
        /// <summary>
        /// Signal, noise and the rate and MCS values are nullable, so a row can lack radio data,
        /// while SNR and DataRateTotal are not nullable.
        /// </summary>
        Int32? Signal { get; set; }
        Int32? Noise { get; set; }
        Int32 SNR { get; set; }
        Decimal? TxRate { get; set; }
        Int32? TxMCS { get; set; }
        Decimal? RxRate { get; set; }
        Int32? RxMCS { get; set; }
        Decimal DataRateTotal { get; set; }
    }
}
