/*
 * Serializable per-match score breakdown: points by phase, fouls, adjustment, total and two
 * ranking-point flags. Each instance is stamped at construction with a UTC time that strictly
 * increases across all instances in the process. The stamp is produced under a lock from a shared
 * static last-value, and a constructor that finds the clock not ahead of the last stamp uses the
 * last stamp plus one millisecond. ToString renders every field and the stamp as labelled lines.
 */
using RALVIDOR.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2018.Enums;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace RALVIDOR.GameSpecific.S2018
{
    /// <summary>
    /// The point fields are independent stored values. No code here checks that the parts add up to
    /// TotalPoints.
    /// </summary>
    [DataContract]
    public class ScoreChangedData
    {
        [DataMember(Name = "P1")]
        public int AutoPoints { get; set; }

        [DataMember(Name = "P2")]
        public int AutoRunPoints { get; set; }

        [DataMember(Name = "P3")]
        public int AutoOwnershipPoints { get; set; }

        [DataMember(Name = "P4")]
        public int TeleopPoints { get; set; }

        [DataMember(Name = "P5")]
        public int TeleopOwnershipPoints { get; set; }

        [DataMember(Name = "P6")]
        public int EndgamePoints { get; set; }

        [DataMember(Name = "P7")]
        public int TeleopVaultPoints { get; set; }

        [DataMember(Name = "P8")]
        public int AdjustPoints { get; set; }

        [DataMember(Name = "P9")]
        public int FoulPoints { get; set; }

        [DataMember(Name = "PA")]
        public int TotalPoints { get; set; }

        [DataMember(Name = "PB")]
        public bool FaceTheBossRankingPointAchieved { get; set; }

        [DataMember(Name = "PC")]
        public bool AutoQuestRankingPointAchieved { get; set; }

        /// <summary>
        /// Multi-line dump in a fixed order. FoulPoints is printed before AdjustPoints, unlike
        /// declaration order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder theBuildStr = new StringBuilder();
            // base here is object, so the first line is the type's full name.
            theBuildStr.AppendLine(base.ToString());
            theBuildStr.AppendLine(string.Format("AutoPoints: {0}", this.AutoPoints));
            theBuildStr.AppendLine(string.Format("AutoRunPoints: {0}", this.AutoRunPoints));
            theBuildStr.AppendLine(string.Format("AutoOwnershipPoints: {0}", this.AutoOwnershipPoints));
            theBuildStr.AppendLine(string.Format("TeleopPoints: {0}", this.TeleopPoints));
            theBuildStr.AppendLine(string.Format("TeleopOwnershipPoints: {0}", this.TeleopOwnershipPoints));
            theBuildStr.AppendLine(string.Format("EndgamePoints: {0}", this.EndgamePoints));
            theBuildStr.AppendLine(string.Format("TeleopVaultPoints: {0}", this.TeleopVaultPoints));
            theBuildStr.AppendLine(string.Format("FoulPoints: {0}", this.FoulPoints));
            theBuildStr.AppendLine(string.Format("AdjustPoints: {0}", this.AdjustPoints));
            theBuildStr.AppendLine(string.Format("TotalPoints: {0}", this.TotalPoints));
            theBuildStr.AppendLine(string.Format("FaceTheBossRankingPointAchieved: {0}", this.FaceTheBossRankingPointAchieved));
            theBuildStr.AppendLine(string.Format("AutoQuestRankingPointAchieved: {0}", this.AutoQuestRankingPointAchieved));
            // Date and time text follows the current culture's short date and long time patterns.
            // Milliseconds are appended separately because the long time pattern drops them.
            theBuildStr.AppendLine(string.Format("TimeStamp(UTC): {0} {1} and {2}ms", TimeStamp.ToShortDateString(), TimeStamp.ToLongTimeString(), TimeStamp.Millisecond));

            return theBuildStr.ToString();
        }

       

        /// <summary>
        /// This is needed for the SQL table index referencing..
        /// No two can be the same, So bump up the timstamp if that was to happen.
        /// </summary>
        private static DateTime LastTimeStamp = new DateTime().ToUniversalTime();

        /// <summary>
        /// Lock object shared by all instances. It keeps the compare-then-update of LastTimeStamp
        /// atomic when several threads construct scores at once.
        /// </summary>
        private static object critSec = new object();

        public ScoreChangedData()
        {
            // Without the lock, two threads could both read the same LastTimeStamp and assign
            // equal stamps.
            lock(critSec)
            {
                this.TimeStamp = DateTime.UtcNow;
                // Covers both equal clock readings and a clock that moved backwards. For example,
                // if two scores are built at 10:00:00.000, the second is stamped 10:00:00.001, and
                // a third built at 10:00:00.000 or earlier becomes 10:00:00.002.
                if (this.TimeStamp <=LastTimeStamp)
                {
                    this.TimeStamp = LastTimeStamp.AddMilliseconds(1);
                }
                // Records the stamp actually assigned, bumped or not, so the next constructor
                // compares against it.
                LastTimeStamp = this.TimeStamp;
            }
        }
        /// <summary>
        /// The setter is public and unchecked, so a value assigned after construction can repeat or
        /// precede another instance's stamp.
        /// </summary>
        [DataMember(Name = "PD")]
        public DateTime TimeStamp { get; set; }
    }

}
