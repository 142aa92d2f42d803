/*
 * Data contracts for per-match score details: a return wrapper holds a list of matches, and each
 * match holds its level, its number and a list of per-alliance score records. The DataContract and
 * DataMember attributes set the serialized names with an empty namespace. So the contract names
 * Score_2021, Alliance and EventScoreDetails, and the element MatchScores, appear in serialized
 * form instead of the class and property names. No logic runs here; the types only hold values
 * that a serializer fills or reads.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2021.ApiModels
{
    /// <summary>
    /// Members with no Order are written before ordered ones and are sorted alphabetically, so
    /// matchLevel and matchNumber come first in the serialized element.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Score_2021", Namespace = "")]
    public class ScoreDetailModel_2021
    {
        [DataMember]
        public TournamentLevel matchLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        /// <summary>
        /// Order 99 places this list after every member that has no Order. A null list is written
        /// as a nil element rather than an empty one.
        /// </summary>
        [DataMember(Order = 99)]
        public List<ScoreDetailModelAlliance_2021> Alliances { get; set; }
    }

    /// <summary>
    /// Every member here has no Order and no Name, so each is written under its own property name
    /// in alphabetical order. Renaming a property changes what the serializer reads and writes. A
    /// member missing from the input keeps its default of null, zero or false.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Alliance", Namespace = "")]
    public class ScoreDetailModelAlliance_2021
    {
        [DataMember]
        public string alliance { get; set; }

        [DataMember]
        public string initLineRobot1 { get; set; }

        [DataMember]
        public string endgameRobot1 { get; set; }

        [DataMember]
        public string initLineRobot2 { get; set; }

        [DataMember]
        public string endgameRobot2 { get; set; }

        [DataMember]
        public string initLineRobot3 { get; set; }

        [DataMember]
        public string endgameRobot3 { get; set; }

        [DataMember]
        public int autoCellsBottom { get; set; }

        [DataMember]
        public int autoCellsOuter { get; set; }

        [DataMember]
        public int autoCellsInner { get; set; }

        [DataMember]
        public int teleopCellsBottom { get; set; }

        [DataMember]
        public int teleopCellsOuter { get; set; }

        [DataMember]
        public int teleopCellsInner { get; set; }

        [DataMember]
        public bool stage1Activated { get; set; }

        [DataMember]
        public bool stage2Activated { get; set; }

        [DataMember]
        public bool stage3Activated { get; set; }

        [DataMember]
        public string stage3TargetColor { get; set; }

        [DataMember]
        public string endgameRungIsLevel { get; set; }

        [DataMember]
        public int autoInitLinePoints { get; set; }

        [DataMember]
        public int autoCellPoints { get; set; }

        [DataMember]
        public int autoPoints { get; set; }

        [DataMember]
        public int teleopCellPoints { get; set; }

        [DataMember]
        public int controlPanelPoints { get; set; }

        [DataMember]
        public int endgamePoints { get; set; }

        [DataMember]
        public int teleopPoints { get; set; }

        [DataMember]
        public bool shieldOperationalRankingPoint { get; set; }

        [DataMember]
        public bool shieldEnergizedRankingPoint { get; set; }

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

    [Serializable]
    [DataContract(Name = "EventScoreDetails", Namespace = "")]
    [KnownType(typeof(ScoreDetailsModelReturn_2021))]
    public class ScoreDetailsModelReturn_2021
    {
        /// <summary>
        /// Serialized under the name MatchScores, so the element name and the property name differ;
        /// code uses matches.
        /// </summary>
        [DataMember(Name = "MatchScores")]
        public List<ScoreDetailModel_2021> matches { get; set; }
    }
}
