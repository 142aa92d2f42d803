/*
 * Holds one alliance's 2019 score breakdown as a data contract. It carries the raw per-robot and
 * per-bay field states as strings, two rocket completion booleans, derived point totals, foul
 * counts, ranking points and the match total. The contract is named "Alliance" with an empty
 * namespace, so the serialized element is Alliance and not the class name. Renaming the class
 * leaves the wire format unchanged, but renaming any property changes it, because no DataMember
 * gives its own Name. Nothing here computes the calculated fields; they are plain settable values.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2019.ApiModels
{
    [DataContract(Namespace = "", Name = "Alliance")]
    [Serializable]
    public class ScoreDetailModelAlliance_2019
    {
        /// <summary>
        /// Free text, not an enum, so any value the serializer reads is accepted as is.
        /// </summary>
        [DataMember]
        public String alliance { get; set; }

        //Scoring elements
        [DataMember]
        public String preMatchLevelRobot1 { get; set; }
        /// <summary>
        /// Robot states are strings here, while IAlliancePLC exposes the same values as
        /// RobotHabLineType, RobotPreMatchLevelType and EndGameType.
        /// </summary>
        [DataMember]
        public String habLineRobot1 { get; set; }
        [DataMember]
        public String endgameRobot1 { get; set; }
        [DataMember]
        public String preMatchLevelRobot2 { get; set; }
        [DataMember]
        public String habLineRobot2 { get; set; }
        [DataMember]
        public String endgameRobot2 { get; set; }
        [DataMember]
        public String preMatchLevelRobot3 { get; set; }
        [DataMember]
        public String habLineRobot3 { get; set; }
        [DataMember]
        public String endgameRobot3 { get; set; }
        /// <summary>
        /// Rocket bay states are strings here, whereas IRocketPLC exposes the same six positions as
        /// BayScoringType values.
        /// </summary>
        [DataMember]
        public String topLeftRocketNear { get; set; }
        [DataMember]
        public String topRightRocketNear { get; set; }
        [DataMember]
        public String midLeftRocketNear { get; set; }
        [DataMember]
        public String midRightRocketNear { get; set; }
        [DataMember]
        public String lowLeftRocketNear { get; set; }
        [DataMember]
        public String lowRightRocketNear { get; set; }
        /// <summary>
        /// The near and far rocket completion fields are the only booleans among the scoring
        /// elements.
        /// </summary>
        [DataMember]
        public Boolean completedRocketNear { get; set; }
        [DataMember]
        public String topLeftRocketFar { get; set; }
        [DataMember]
        public String topRightRocketFar { get; set; }
        [DataMember]
        public String midLeftRocketFar { get; set; }
        [DataMember]
        public String midRightRocketFar { get; set; }
        [DataMember]
        public String lowLeftRocketFar { get; set; }
        [DataMember]
        public String lowRightRocketFar { get; set; }
        [DataMember]
        public Boolean completedRocketFar { get; set; }
        /// <summary>
        /// Only bays 1, 2, 3, 6, 7 and 8 have a pre-match field, matching the PreMatch_Bay
        /// properties of ICargoShipPLC and the CargoShip_PreMatch flags.
        /// </summary>
        [DataMember]
        public String preMatchBay1 { get; set; }
        [DataMember]
        public String preMatchBay2 { get; set; }
        [DataMember]
        public String preMatchBay3 { get; set; }
        [DataMember]
        public String preMatchBay6 { get; set; }
        [DataMember]
        public String preMatchBay7 { get; set; }
        [DataMember]
        public String preMatchBay8 { get; set; }
        /// <summary>
        /// In-match state exists for all eight bays, unlike the pre-match fields above.
        /// </summary>
        [DataMember]
        public String bay1 { get; set; }
        [DataMember]
        public String bay2 { get; set; }
        [DataMember]
        public String bay3 { get; set; }
        [DataMember]
        public String bay4 { get; set; }
        [DataMember]
        public String bay5 { get; set; }
        [DataMember]
        public String bay6 { get; set; }
        [DataMember]
        public String bay7 { get; set; }
        [DataMember]
        public String bay8 { get; set; }

        //Calculated Scoring
        [DataMember]
        public Int32 sandStormBonusPoints { get; set; }

        [DataMember]
        public Int32 autoPoints { get; set; }

        [DataMember]
        public Int32 hatchPanelPoints { get; set; }

        [DataMember]
        public Int32 cargoPoints { get; set; }

        [DataMember]
        public Int32 habClimbPoints { get; set; }

        [DataMember]
        public Int32 teleopPoints { get; set; }

        /// <summary>
        /// Both ranking point flags are booleans kept apart from the integer rp below, and this
        /// class does not derive one from the other.
        /// </summary>
        [DataMember]
        public Boolean completeRocketRankingPoint { get; set; }

        [DataMember]
        public Boolean habDockingRankingPoint { get; set; }

        //Fouls
        [DataMember]
        public Int32 foulCount { get; set; }

        [DataMember]
        public Int32 techFoulCount { get; set; }

        [DataMember]
        public Int32 adjustPoints { get; set; }

        [DataMember]
        public Int32 foulPoints { get; set; }




        /// <summary>
        /// A plain count with no link to the two ranking point flags.
        /// </summary>
        [DataMember]
        public Int32 rp { get; set; }

        /// <summary>
        /// Stored as given: this class does not check it against the point fields above.
        /// </summary>
        [DataMember]
        public Int32 totalPoints { get; set; }

    }
}
