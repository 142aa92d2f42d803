using System;
using System.Runtime.Serialization;
using System.Text;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Alliance score totals sent on each score change; the DataMember names P1 to PD are the wire
    /// format.
    /// </summary>
    [DataContract]
    public class ScoreChangedData
    {
        /// <summary>
        /// Shared by all instances in the process so timestamps are strictly increasing across
        /// them.
        /// </summary>
        private static DateTime LastTimeStamp = DateTime.MinValue.ToUniversalTime();
        private static Object criticalSec = new Object();

        /// <summary>
        /// The lock keeps the read-compare-write of LastTimeStamp atomic when instances are created
        /// on several threads. Receivers drop a score older than the last one they applied.
        /// </summary>
        public ScoreChangedData()
        {
            lock (criticalSec)
            {
                TimeStamp = DateTime.UtcNow;
                if (TimeStamp <= LastTimeStamp)
                {
                    TimeStamp = LastTimeStamp.AddMilliseconds(1);
                }
                LastTimeStamp = TimeStamp;
            }
        }

        [DataMember(Name = "P1")]
        public int AutoPoints { get; set; }

        [DataMember(Name = "P2")]
        public int AutoTaxiPoints { get; set; }

        [DataMember(Name = "P3")]
        public int AutoCargoPoints { get; set; }

        [DataMember(Name = "P4")]
        public int TeleopPoints { get; set; }

        [DataMember(Name = "P5")]
        public int TeleopCargoPoints { get; set; }

        /// <summary>
        /// Hangar points.
        /// </summary>
        [DataMember(Name = "P6")]
        public int EndgamePoints { get; set; }

        [DataMember(Name = "P7")]
        public int AdjustPoints { get; set; }

        [DataMember(Name = "P8")]
        public int FoulPoints { get; set; }

        [DataMember(Name = "P9")]
        public int TotalPoints { get; set; }

        [DataMember(Name = "PA")]
        public bool AutoCargoAchieved { get; set; } = false;

        [DataMember(Name = "PB")]
        public bool CargoBonusRankingPointAchieved { get; set; } = false;

        [DataMember(Name = "PC")]
        public bool HangarBonusRankingPointAchieved { get; set; } = false;

        /// <summary>
        /// A received PD value overwrites the time the constructor set, so the sender's time is
        /// kept.
        /// </summary>
        [DataMember(Name = "PD")]
        public DateTime TimeStamp { get; set; }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(base.ToString());
            sb.AppendLine(string.Format("AutoPoints: {0}", AutoPoints));
            sb.AppendLine(string.Format("AutoTaxiPoints: {0}", AutoTaxiPoints));
            sb.AppendLine(string.Format("AutoCargoPoints: {0}", AutoCargoPoints));
            sb.AppendLine(string.Format("TeleopPoints: {0}", TeleopPoints));
            sb.AppendLine(string.Format("TeleopCargoPoints: {0}", TeleopCargoPoints));
            sb.AppendLine(string.Format("EndgamePoints: {0}", EndgamePoints));
            sb.AppendLine(string.Format("FoulPoints: {0}", FoulPoints));
            sb.AppendLine(string.Format("AdjustPoints: {0}", AdjustPoints));
            sb.AppendLine(string.Format("TotalPoints: {0}", TotalPoints));
            sb.AppendLine(string.Format("AutoCargoAchieved: {0}", AutoCargoAchieved));
            sb.AppendLine(string.Format("CargoBonusRankingPointAchieved: {0}", CargoBonusRankingPointAchieved));
            sb.AppendLine(string.Format("HangarBonusRankingPointAchieved: {0}", HangarBonusRankingPointAchieved));
            sb.AppendLine(String.Format("TimeStamp(UTC): {0} {1} and {2}ms", TimeStamp.ToShortDateString(), TimeStamp.ToLongTimeString(), TimeStamp.Millisecond));
            return sb.ToString();
        }
    }
}
