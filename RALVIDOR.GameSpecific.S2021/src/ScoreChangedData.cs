/*
 * Data contract for an alliance score breakdown sent when a score changes, serialized with short
 * member names. Its constructor stamps each new instance with a UTC time strictly later than that
 * of the previous instance built in the process. ToString prints every value on its own line for
 * logs.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace RALVIDOR.GameSpecific.S2021
{
    [DataContract]
    public class ScoreChangedData
    {
        /// <summary>
        /// Shared by all instances and guarded by criticalSec; it starts at the earliest DateTime
        /// so the first instance takes the clock value unchanged.
        /// </summary>
        private static DateTime LastTimeStamp = DateTime.MinValue.ToUniversalTime();
        private static Object criticalSec = new Object();

        public ScoreChangedData()
        {
            lock (criticalSec)
            {
                TimeStamp = DateTime.UtcNow;
                // If the clock has not moved on, or has gone back, the stamp is pushed 1 ms past
                // the last one. Example: three instances built within the same tick at
                // 12:00:00.000 get .000, .001 and .002.
                if (TimeStamp <= LastTimeStamp)
                {
                    TimeStamp = LastTimeStamp.AddMilliseconds(1);
                }
                LastTimeStamp = TimeStamp;
            }
        }

        /// <summary>
        /// The serialized names P1 to PD form the wire format; changing a Name changes what the
        /// other side has to read.
        /// </summary>
        [DataMember(Name = "P1")]
        public int AutoPoints { get; set; }

        [DataMember(Name = "P2")]
        public int AutoLinePoints { get; set; }

        [DataMember(Name = "P3")]
        public int AutoGoalPoints { get; set; }

        [DataMember(Name = "P4")]
        public int TeleopPoints { get; set; }

        [DataMember(Name = "P5")]
        public int TeleopGoalPoints { get; set; }

        [DataMember(Name = "P6")]
        public int ControlPanelPoints { get; set; }

        [DataMember(Name = "P7")]
        public int EndgamePoints { get; set; }

        [DataMember(Name = "P8")]
        public int AdjustPoints { get; set; }

        [DataMember(Name = "P9")]
        public int FoulPoints { get; set; }

        [DataMember(Name = "PA")]
        public int TotalPoints { get; set; }

        [DataMember(Name = "PB")]
        public bool ShieldOperationalRankingPointAchieved { get; set; } = false;

        [DataMember(Name = "PC")]
        public bool ShieldEnergizedRankingPointAchieved { get; set; } = false;

        /// <summary>
        /// Set by the constructor; assigning it later skips the strictly increasing rule.
        /// </summary>
        [DataMember(Name = "PD")]
        public DateTime TimeStamp { get; set; }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The default base ToString gives the type name as the first line.
            sb.AppendLine(base.ToString());
            sb.AppendLine(string.Format("AutoPoints: {0}", AutoPoints));
            sb.AppendLine(string.Format("AutoLinePoints: {0}", AutoLinePoints));
            sb.AppendLine(string.Format("AutoGoalPoints: {0}", AutoGoalPoints));
            sb.AppendLine(string.Format("TeleopPoints: {0}", TeleopPoints));
            sb.AppendLine(string.Format("TeleopGoalPoints: {0}", TeleopGoalPoints));
            sb.AppendLine(string.Format("ControlPanelPoints: {0}", ControlPanelPoints));
            sb.AppendLine(string.Format("EndgamePoints: {0}", EndgamePoints));
            sb.AppendLine(string.Format("FoulPoints: {0}", FoulPoints));
            sb.AppendLine(string.Format("AdjustPoints: {0}", AdjustPoints));
            sb.AppendLine(string.Format("TotalPoints: {0}", TotalPoints));
            sb.AppendLine(string.Format("ShieldOperationalRankingPointAchieved: {0}", ShieldOperationalRankingPointAchieved));
            sb.AppendLine(string.Format("ShieldEnergizedRankingPointAchieved: {0}", ShieldEnergizedRankingPointAchieved));         
            // Milliseconds are printed separately so the 1 ms steps made by the constructor stay
            // visible.
            sb.AppendLine(String.Format("TimeStamp(UTC): {0} {1} and {2}ms", TimeStamp.ToShortDateString(), TimeStamp.ToLongTimeString(), TimeStamp.Millisecond));
            return sb.ToString();
        }
    }
}
