/*
 * Score message for one alliance: the point breakdown, kPa totals, touchpad and rotor states,
 * ranking point flags and a timestamp, serialized with short member names. The constructor stamps
 * each instance with a UTC time later than any earlier stamp in the process, using a lock shared
 * by all instances. Receivers can therefore order messages even when several are built within one
 * clock tick. ToString writes one "Name: value" line per member for logging.
 */
namespace RALVIDOR.GameSpecific.S2017
{
    #region Using Directives

    using System;
    using System.Text;
    using System.Runtime.Serialization;
    using RALVIDOR.GameSpecific.S2017.Enums;

    #endregion Using Directives

    [DataContract]
    public class ScoreChangedData
    {
        #region Strings

        #endregion Strings

        #region Fields

        /// <summary>
        /// Holds the last stamp handed out by any instance; it starts at the default DateTime, so
        /// the first constructor call takes the clock value.
        /// </summary>
        static DateTime LastTimeStamp = default(System.DateTime).ToUniversalTime();
        /// <summary>
        /// Guards the read, compare and write of LastTimeStamp so that two threads cannot hand out
        /// the same stamp.
        /// </summary>
        static object critSec = new object();
        #endregion

        #region Properties

        /// <summary>
        /// The wire names P1 to PR are short codes, so renaming one breaks any peer that reads the
        /// old name; ScoringElementChangedData reuses P1 onward for different members.
        /// </summary>
        [DataMember(Name = "P1")]
        public int AutoPoints { get; set; }

        [DataMember(Name = "P2")]
        public int AutoMobilityPoints { get; set; }

        [DataMember(Name = "P3")]
        public int AutoRotorPoints { get; set; }

        [DataMember(Name = "P4")]
        public int AutoFuelPoints { get; set; }

        [DataMember(Name = "P5")]
        public int TeleopPoints { get; set; }

        [DataMember(Name = "P6")]
        public int TeleopFuelPoints { get; set; }

        [DataMember(Name = "P7")]
        public int TeleopRotorPoints { get; set; }

        [DataMember(Name = "P8")]
        public int TeleopTakeoffPoints { get; set; }

        [DataMember(Name = "P9")]
        public int KpaBonusPoints { get; set; }

        [DataMember(Name = "PA")]
        public int RotorBonusPoints { get; set; }

        /// <summary>
        /// Remainder_kPa and Total_kPa have no counterpart in ScoreDetailModelAlliance_2017.
        /// </summary>
        [DataMember(Name = "PB")]
        public int Remainder_kPa { get; set; }

        [DataMember(Name = "PC")]
        public int Total_kPa { get; set; }

        [DataMember(Name = "PD")]
        public EndGameType TouchpadNear { get; set; }

        [DataMember(Name = "PE")]
        public EndGameType TouchpadMiddle { get; set; }

        [DataMember(Name = "PF")]
        public EndGameType TouchpadFar { get; set; }

        [DataMember(Name = "PG")]
        public bool Rotor1Auto { get; set; }

        [DataMember(Name = "PH")]
        public bool Rotor2Auto { get; set; }

        [DataMember(Name = "PI")]
        public bool Rotor1Engaged { get; set; }

        [DataMember(Name = "PJ")]
        public bool Rotor2Engaged { get; set; }

        [DataMember(Name = "PK")]
        public bool Rotor3Engaged { get; set; }

        [DataMember(Name = "PL")]
        public bool Rotor4Engaged { get; set; }

        [DataMember(Name = "PM")]
        public int AdjustPoints { get; set; }

        [DataMember(Name = "PN")]
        public int FoulPoints { get; set; }

        [DataMember(Name = "PO")]
        public int TotalPoints { get; set; }

        [DataMember(Name = "PP")]
        public bool KpaRankingPointAchieved { get; set; }

        [DataMember(Name = "PQ")]
        public bool RotorRankingPointAchieved { get; set; }

        /// <summary>
        /// DataContractSerializer does not run the constructor when reading, so a received
        /// TimeStamp is the value the sender set.
        /// </summary>
        [DataMember(Name = "PR")]
        public DateTime TimeStamp { get; set; }

        #endregion Properties

        #region CTOR/DTOR

        /// <summary>
        /// If the clock has not moved past the last stamp, the new stamp is the last one plus 1 ms,
        /// so three instances built at 12:00:00.000 get .000, .001 and .002. Under bursts the
        /// stamps can run ahead of the clock, and they never go backward even if the system clock
        /// does.
        /// </summary>
        public ScoreChangedData()
        {
            lock (critSec)
            {
                this.TimeStamp = DateTime.UtcNow;
                if (this.TimeStamp <= LastTimeStamp) this.TimeStamp = LastTimeStamp.AddMilliseconds(1);
                LastTimeStamp = this.TimeStamp;
            }
        }

        #endregion CTOR/DTOR

        #region Methods

        /// <summary>
        /// Starts with base.ToString(), which gives the type name, then writes one line per member;
        /// TeleopRotorPoints is printed after the rotor flags, not in property order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();


            result.AppendLine(base.ToString());
            result.AppendLine(String.Format("AutoPoints: {0}", this.AutoPoints));
            result.AppendLine(String.Format("AutoMobilityPoints: {0}", this.AutoMobilityPoints));
            result.AppendLine(String.Format("AutoRotorPoints: {0}", this.AutoRotorPoints));
            result.AppendLine(String.Format("AutoFuelPoints: {0}", this.AutoFuelPoints));
            result.AppendLine(String.Format("TeleopPoints: {0}", this.TeleopPoints));
            result.AppendLine(String.Format("TeleopFuelPoints: {0}", this.TeleopFuelPoints));
            result.AppendLine(String.Format("TeleopTakeoffPoints: {0}", this.TeleopTakeoffPoints));
            result.AppendLine(String.Format("KpaBonusPoints: {0}", this.KpaBonusPoints));
            result.AppendLine(String.Format("RotorBonusPoints: {0}", this.RotorBonusPoints));
            result.AppendLine(String.Format("Remainder_kPa: {0}", this.Remainder_kPa));
            result.AppendLine(String.Format("Total_kPa: {0}", this.Total_kPa));
            result.AppendLine(String.Format("TouchpadNear: {0}", this.TouchpadNear));
            result.AppendLine(String.Format("TouchpadMiddle: {0}", this.TouchpadMiddle));
            result.AppendLine(String.Format("TouchpadFar: {0}", this.TouchpadFar));
            result.AppendLine(String.Format("Rotor1Auto: {0}", this.Rotor1Auto));
            result.AppendLine(String.Format("Rotor2Auto: {0}", this.Rotor2Auto));
            result.AppendLine(String.Format("Rotor1Engaged: {0}", this.Rotor1Engaged));
            result.AppendLine(String.Format("Rotor2Engaged: {0}", this.Rotor2Engaged));
            result.AppendLine(String.Format("Rotor3Engaged: {0}", this.Rotor3Engaged));
            result.AppendLine(String.Format("Rotor4Engaged: {0}", this.Rotor4Engaged));
            result.AppendLine(String.Format("TeleopRotorPoints: {0}", this.TeleopRotorPoints));
            result.AppendLine(String.Format("FoulPoints: {0}", this.FoulPoints));
            result.AppendLine(String.Format("AdjustPoints: {0}", this.AdjustPoints));
            result.AppendLine(String.Format("TotalPoints: {0}", this.TotalPoints));
            result.AppendLine(String.Format("KpaRankingPointAchieved: {0}", this.KpaRankingPointAchieved));
            result.AppendLine(String.Format("RotorRankingPointAchieved: {0}", this.RotorRankingPointAchieved));
            // Date and time use the current culture's short date and long time formats, and
            // milliseconds are added separately because the long time format usually omits them.
            result.AppendLine(String.Format("TimeStamp(UTC): {0} {1} and {2}ms", this.TimeStamp.ToShortDateString(), this.TimeStamp.ToLongTimeString(), this.TimeStamp.Millisecond));
            return result.ToString();
        }

        #endregion Methods
    }  // END class ScoreChangedData
}  // END namespace RALVIDOR.GameSpecific.S2017
