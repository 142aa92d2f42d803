/*
 * Holds one row of match log readings with the same counters and flags as
 * FieldServerWebMatchShowLogViewItem, but without MatchTimeBase or the transmit and receive rate
 * fields. Clone passes this instance to the protected copy constructor, which calls Copy to assign
 * all eighteen properties. Each property is a value type, so the duplicate is independent.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using System;

namespace RALVIDOR.DataRepository.ViewItems
{
    public class MatchModuleMatchShowLogViewItem : IMatchModuleMatchShowLogViewItem
    {
        #region Constructors

        public MatchModuleMatchShowLogViewItem()
        {
        }

        /// <summary>
        /// Protected so that outside callers duplicate through Clone rather than by construction.
        /// </summary>
        protected MatchModuleMatchShowLogViewItem(MatchModuleMatchShowLogViewItem copyParam)
        {
            Copy(copyParam);
        }
        #endregion

        #region Properties

        public DateTime TimeStamp { get; set; }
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
        /// Signal and Noise may be null and copy as null. SNR and DataRateTotal always hold a value
        /// and start at 0 on a new instance.
        /// </summary>
        public int? Signal { get; set; }
        public int? Noise { get; set; }
        public int SNR { get; set; }
        public decimal DataRateTotal { get; set; }
        #endregion

        #region MethodsPublic
        public MatchModuleMatchShowLogViewItem Clone()
        {
            return new MatchModuleMatchShowLogViewItem(this);
        }

        /// <summary>
        /// Overwrites every property of this instance, and a null copyParam throws
        /// NullReferenceException on the first read. A new property needs its assignment added here
        /// too, or Clone will leave it at its default.
        /// </summary>
        public void Copy(MatchModuleMatchShowLogViewItem copyParam)
        {
            TimeStamp = copyParam.TimeStamp;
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
            DataRateTotal = copyParam.DataRateTotal;
        }
        #endregion
    }
}
