/*
 * Holds one alliance's score breakdown for a single match as a data contract: robot status strings
 * for autonomous and endgame, switch and scale ownership, boost and force times in seconds, vault
 * cube counts, point subtotals, ranking-point flags, fouls and the total. It only carries values
 * and computes nothing, so subtotals such as autoPoints and totalPoints are whatever the sender
 * filled in. Instances sit in the Alliances list of ScoreDetailModel_2018.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2018.ApiModels
{
    /// <summary>
    /// The contract name Alliance with an empty namespace fixes the element name on the wire, so
    /// renaming the class leaves serialized output alone. Renaming a property does change it, since
    /// no DataMember here sets a Name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Alliance", Namespace = "")]
    public class ScoreDetailModelAlliance_2018
    {
        [DataMember]
        public string alliance { get; set; }

        /// <summary>
        /// The robot fields are strings, not the RobotAutoType or EndGameType enums, so this type
        /// does not check their text against those members.
        /// </summary>
        [DataMember]
        public string autoRobot1 { get; set; }

        [DataMember]
        public string autoRobot2 { get; set; }
        [DataMember]
        public string autoRobot3 { get; set; }

        [DataMember]
        public int autoSwitchOwnershipSec { get; set; }
        [DataMember]
        public int autoScaleOwnershipSec { get; set; }
        [DataMember]
        public bool autoSwitchAtZero { get; set; }

        [DataMember]
        public int autoRunPoints { get; set; }
        [DataMember]
        public int autoOwnershipPoints { get; set; }
        [DataMember]
        public int autoPoints { get; set; }


        [DataMember]
        public int teleopSwitchOwnershipSec { get; set; }
        [DataMember]
        public int teleopScaleOwnershipSec { get; set; }

        [DataMember]
        public int teleopSwitchBoostSec { get; set; }
        [DataMember]
        public int teleopScaleBoostSec { get; set; }
        [DataMember]
        public int teleopSwitchForceSec { get; set; }
        [DataMember]
        public int teleopScaleForceSec { get; set; }

        /// <summary>
        /// Each vault has a Total and a Played count, and nothing in this type ties one to the
        /// other.
        /// </summary>
        [DataMember]
        public int vaultForceTotal { get; set; }
        [DataMember]
        public int vaultForcePlayed { get; set; }
        [DataMember]
        public int vaultLevitateTotal { get; set; }
        [DataMember]
        public int vaultLevitatePlayed { get; set; }

        [DataMember]
        public int vaultBoostTotal { get; set; }
        [DataMember]
        public int vaultBoostPlayed { get; set; }

        [DataMember]
        public string endgameRobot1 { get; set; }

        [DataMember]
        public string endgameRobot2 { get; set; }
        [DataMember]
        public string endgameRobot3 { get; set; }

        [DataMember]
        public int teleopPoints { get; set; }
        [DataMember]
        public int teleopOwnershipPoints { get; set; }
        [DataMember]
        public int vaultPoints { get; set; }
        [DataMember]
        public int endgamePoints { get; set; }


        [DataMember]
        public bool autoQuestRankingPoint { get; set; }
        [DataMember]
        public bool faceTheBossRankingPoint { get; set; }
        [DataMember]
        public int foulCount { get; set; }
        [DataMember]
        public int techFoulCount { get; set; }
        [DataMember]
        public int adjustPoints { get; set; }
        [DataMember]
        public int foulPoints { get; set; }

        [DataMember]
        public int rp { get; set; }
        [DataMember]
        public int totalPoints { get; set; }
    }
}
