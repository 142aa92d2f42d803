using System;

namespace RALVIDOR.Common.Contract.Interfaces.ViewItems
{
    /// <summary>
    /// Standard view item for managing a record in the matchShowlog table
    /// </summary>
    public interface IFieldServerWebMatchShowLogViewItem
    {
        #region Properties
        #region Not Derived
        #region Public
        #region Get/Set
        /// <summary>
        /// Get/set value of TimeStamp
        /// </summary>
        DateTime TimeStamp { get; set; }

        /// <summary>
        /// Get/set value of the MatchTimeBase column
        /// </summary>
        double MatchTimeBase { get; set; }

        /// <summary>
        /// Get/set value of the MatchTime column
        /// </summary>
        int MatchTime { get; set; }

        /// <summary>
        /// Get/set value of the Auto column
        /// </summary>
        bool Auto { get; set; }

        /// <summary>
        /// Get/set value of the DSLinkActive column
        /// </summary>
        bool DSLinkActive { get; set; }

        /// <summary>
        /// Get/set value of the Enabled column
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Get/set value of the EStopPressed column
        /// </summary>
        bool EStopPressed { get; set; }

        /// <summary>
        /// Get/set value of the LinkActive column
        /// </summary>
        bool LinkActive { get; set; }

        /// <summary>
        /// Get/set value of the RadioLink column
        /// </summary>
        bool RadioLink { get; set; }

        /// <summary>
        /// Get/set value of the RIOLink column
        /// </summary>
        bool RIOLink { get; set; }

        /// <summary>
        /// Get/set value of AvgTripTime
        /// </summary>
        int AverageTripTime { get; set; }

        /// <summary>
        /// Get/set value of LostPackets
        /// </summary>
        int LostPackets { get; set; }

        /// <summary>
        /// Get/set value of SentPackets
        /// </summary>
        int SentPackets { get; set; }

        /// <summary>
        /// Get/set value of Battery
        /// </summary>
        decimal Battery { get; set; }

        /// <summary>
        /// Get/set value of Brownout
        /// </summary>
        bool Brownout { get; set; }

        /// <summary>
        /// Get/set value of Signal
        /// </summary>
        int? Signal { get; set; }

        /// <summary>
        /// Get/set value of Noise
        /// </summary>
        int? Noise { get; set; }

        /// <summary>
        /// Get/set value of SNR
        /// </summary>
        int SNR { get; set; }

        /// <summary>
        /// Get/set value of TxRate
        /// </summary>
        decimal? TxRate { get; set; }

        /// <summary>
        /// Get/set value of TxMCS
        /// </summary>
        int? TxMCS { get; set; }

        /// <summary>
        /// Get/set value of RxRate
        /// </summary>
        decimal? RxRate { get; set; }

        /// <summary>
        /// Get/set value of RxMCS
        /// </summary>
        int? RxMCS { get; set; }

        /// <summary>
        /// Get/set value of DataRateTotal
        /// </summary>
        decimal DataRateTotal { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
