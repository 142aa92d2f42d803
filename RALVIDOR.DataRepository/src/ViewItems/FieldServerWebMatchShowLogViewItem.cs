/*
 * Holds one row of match log readings: a timestamp, match time, enable and link flags, packet and
 * trip-time counts, battery, and radio signal, noise and rate figures. Clone passes this instance
 * to the protected copy constructor, which calls Copy. Copy assigns all twenty-three properties
 * from the source. Every member is a value type, so the result is an independent duplicate.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.DataRepository.ViewItems
{
    public class FieldServerWebMatchShowLogViewItem : IFieldServerWebMatchShowLogViewItem
    {
        #region Constructors

        public FieldServerWebMatchShowLogViewItem()
        {
        }

        /// <summary>
        /// Protected so that outside code duplicates through Clone, while subclasses can chain to
        /// it to copy the base fields.
        /// </summary>
        protected FieldServerWebMatchShowLogViewItem(FieldServerWebMatchShowLogViewItem copyParam)
        {
            Copy(copyParam);
        }
        #endregion

        #region Properties

        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// EF Core leaves this property out of the model, so it is never loaded from or saved to
        /// the database and stays at 0 on loaded rows unless code sets it. Copy still carries it
        /// across.
        /// </summary>
        [NotMapped]
        public double MatchTimeBase { get; set; }
        public int MatchTime { get; set; }
        public bool Auto { get; set; }
        public bool DSLinkActive { get; set; }
        public bool Enabled { get; set; }
        public bool EStopPressed { get; set; }
        public bool LinkActive { get; set; }
        public bool RadioLink { get; set; }
        public bool RIOLink { get; set; }
        public int AverageTripTime { get; set; }
        public int LostPackets { get; set; }
        public int SentPackets { get; set; }
        public decimal Battery { get; set; }
        public bool Brownout { get; set; }
        /// <summary>
        /// Signal, Noise and the Tx/Rx values are nullable and copy as null when the source has
        /// none, while SNR always holds an int.
        /// </summary>
        public int? Signal { get; set; }
        public int? Noise { get; set; }
        public int SNR { get; set; }
        public decimal? TxRate { get; set; }
        public int? TxMCS { get; set; }
        public decimal? RxRate { get; set; }
        public int? RxMCS { get; set; }
        public decimal DataRateTotal { get; set; }
        #endregion

        #region MethodsPublic
        public FieldServerWebMatchShowLogViewItem Clone()
        {
            return new FieldServerWebMatchShowLogViewItem(this);
        }

        /// <summary>
        /// Overwrites every property of this instance. A null copyParam throws
        /// NullReferenceException on the first read, before anything is changed. A new property
        /// needs its own assignment here, or Clone leaves it at its default.
        /// </summary>
        public void Copy(FieldServerWebMatchShowLogViewItem copyParam)
        {
            TimeStamp = copyParam.TimeStamp;
            MatchTimeBase = copyParam.MatchTimeBase;
            MatchTime = copyParam.MatchTime;
            Auto = copyParam.Auto;
            DSLinkActive = copyParam.DSLinkActive;
            Enabled = copyParam.Enabled;
            EStopPressed = copyParam.EStopPressed;
            LinkActive = copyParam.LinkActive;
            RadioLink = copyParam.RadioLink;
            RIOLink = copyParam.RIOLink;
            AverageTripTime = copyParam.AverageTripTime;
            LostPackets = copyParam.LostPackets;
            SentPackets = copyParam.SentPackets;
            Battery = copyParam.Battery;
            Brownout = copyParam.Brownout;
            Signal = copyParam.Signal;
            Noise = copyParam.Noise;
            SNR = copyParam.SNR;
            TxRate = copyParam.TxRate;
            TxMCS = copyParam.TxMCS;
            RxRate = copyParam.RxRate;
            RxMCS = copyParam.RxMCS;
            DataRateTotal = copyParam.DataRateTotal;
        }
        #endregion
    }
}
