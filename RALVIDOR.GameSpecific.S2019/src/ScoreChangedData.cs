using RALVIDOR.GameSpecific.S2019.Enums;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// Game specific piece of post match data to honor all possible data that's possible to score.
    /// </summary>
    [DataContract]
    public class ScoreChangedData
    {
        // This is used to "ensure" that the time stamps are always different
        private static DateTime LastTimeStamp = default(DateTime).ToUniversalTime();
        /// <summary>
        /// Guards LastTimeStamp, which all instances share. Without the lock, two threads could
        /// read the same last value and issue equal stamps.
        /// </summary>
        private static object critSec = new object();

        /// <summary>
        /// DataContractSerializer builds objects without running constructors. Deserialized
        /// instances keep the TimeStamp they carried and do not advance LastTimeStamp.
        /// </summary>
        public ScoreChangedData()
        {
            // Every instance built through this constructor gets a UTC stamp strictly later than
            // the previous one in this process.
            lock (critSec)
            {
                TimeStamp = DateTime.UtcNow;
                // An equal time counts too, because two objects built within the clock's
                // resolution would otherwise share a stamp. For example, a last stamp of
                // 10:00:00.005 and a current time of 10:00:00.005 give 10:00:00.006. After a large
                // backward clock step, stamps keep advancing by 1 ms each until real time passes
                // them again.
                if (TimeStamp <= LastTimeStamp)
                {
                    // Server clock adjusted backwards, correct the TimeStamp
                    TimeStamp = LastTimeStamp.AddMilliseconds(1);
                }
                // The stamp is recorded even when it was bumped, so the next one is compared
                // against what was actually issued.
                LastTimeStamp = TimeStamp;
            }
        }

        /// <summary>
        /// Calculated Autonomous Points
        /// </summary>
        [DataMember(Name = "P1")]
        public int AutoPoints { get; set; }
        /// <summary>
        /// If sand storm bonus was achieved for auto double the auto points.
        /// </summary>
        [DataMember(Name = "P2")]
        public int SandStormBonusPoints { get; set; }
        /// <summary>
        /// Calculated TeleOp Points
        /// </summary>
        [DataMember(Name = "P3")]
        public int TeleopPoints { get; set; }
        /// <summary>
        /// Calculated Rocket Hatch Panel Points, 2 points for low 4 for mid and 6 for high.
        /// </summary>
        [DataMember(Name = "P4")]
        public int HatchPanelPoints { get; set; }
        /// <summary>
        /// Calculated Cargo Points, 3 points for cargo ship and 5 points for rockets.
        /// </summary>
        [DataMember(Name = "P5")]
        public int CargoPoints { get; set; }
        /// <summary>
        /// HAB Points for getting to HAB level three or two and getting out of contact
        /// </summary>
        [DataMember(Name = "P6")]
        public int HABClimbBonusPoints { get; set; }
        /// <summary>
        /// Adjust Points given or taken from the alliance
        /// </summary>
        [DataMember(Name = "P7")]
        public int AdjustPoints { get; set; }
        /// <summary>
        /// Foul Points are the opposite alliances minor fouls * 3 and major fouls * 15.
        /// </summary>
        [DataMember(Name = "P8")]
        public int FoulPoints { get; set; }
        /// <summary>
        /// The total alliance points to compare agains another alliance.
        /// </summary>
        [DataMember(Name = "P9")]
        public int TotalPoints { get; set; }
        /// <summary>
        /// Did the alliances complete rockets by having three areas filled on the far side or score side.  Not both.
        /// </summary>
        [DataMember(Name = "PA")]
        public bool CompletedRocketRankingPointAchieved { get; set; }
        /// <summary>
        /// Did the alliances score a hab docking level 3.
        /// </summary>
        [DataMember(Name = "PB")]
        public bool HABDockingRankingPointAchieved { get; set; }
        /// <summary>
        /// UTC time this score data was created, always later than the previous one
        /// </summary>
        [DataMember(Name = "PC")]
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Get the calc result of the far side of any rockets
        /// </summary>
        [DataMember(Name = "PD")]
        public bool RocketFarSideComplete { get; set; }
        /// <summary>
        /// Get the calc result of the score side of any rockets
        /// </summary>
        [DataMember(Name = "PE")]
        public bool RocketScoringSideComplete { get; set; }
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            // base.ToString() gives the full type name as a header line.
            result.AppendLine(base.ToString());
            result.AppendLine($"AutoPoints: {AutoPoints}");
            result.AppendLine($"SandStormBonusPoints: {SandStormBonusPoints}");
            result.AppendLine($"TeleopPoints: {TeleopPoints}");
            result.AppendLine($"HatchPanelPoints: {HatchPanelPoints}");
            result.AppendLine($"CargoPoints: {CargoPoints}");
            result.AppendLine($"HABClimbBonusPoints: {HABClimbBonusPoints}");
            result.AppendLine($"FoulPoints: {FoulPoints}");
            result.AppendLine($"AdjustPoints: {AdjustPoints}");
            result.AppendLine($"TotalPoints: {TotalPoints}");
            result.AppendLine($"CompletedRocketRankingPointAchieved: {CompletedRocketRankingPointAchieved}");
            result.AppendLine($"HABDockingRankingPointAchieved: {HABDockingRankingPointAchieved}");
            // The long time format has no milliseconds, so they are added separately. The date and
            // time text follows the current culture.
            result.AppendLine($"TimeStamp(UTC): {TimeStamp.ToShortDateString()} {TimeStamp.ToLongTimeString()} and {TimeStamp.Millisecond}ms");
            result.AppendLine($"RocketScoringSideComplete: {RocketScoringSideComplete}");
            result.AppendLine($"RocketFarSideComplete: {RocketFarSideComplete}");

            return result.ToString();
        }
    }
}
