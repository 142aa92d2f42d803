/*
 * Holds one row of a match log for display: a timestamp and match time plus robot link, control,
 * battery and network readings. Only TimeStamp, MatchTime and Battery raise change notification
 * through SetProperty; the other properties are plain auto-properties, so a bound view picks up
 * later changes to them only when it reads the row again.
 */
using System;
using Prism.Mvvm;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class MatchShowLogDetailViewModel : BindableBase
    {
        DateTime timeStamp;
        int matchTime;
        decimal battery;

        public DateTime TimeStamp { get => timeStamp; set => SetProperty(ref timeStamp, value); }

        public int MatchTime { get => matchTime; set => SetProperty(ref matchTime, value); }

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

        public decimal Battery { get => battery; set => SetProperty(ref battery, value); }

        public bool Brownout { get; set; }

        public int? Signal { get; set; }

        public int? Noise { get; set; }

        public int SNR { get; set; }

        public decimal DataRateTotal { get; set; }
    }
}
