using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2022.ApiModels
{
    /// <summary>
    /// The empty namespace keeps the XML elements unqualified, and the contract name sets the
    /// element name regardless of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Score_2022", Namespace = "")]
    public class ScoreDetailModel_2022
    {
        [DataMember]
        public TournamentLevel matchLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        [DataMember(Order = 99)]
        public List<ScoreDetailModelAlliance_2022> Alliances { get; set; }
    }

    /// <summary>
    /// One alliance of a 2022 score; each element is named after its property. The per exit cargo
    /// counts come from the hub sensors, the totals are the scored cargo.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Alliance", Namespace = "")]
    public class ScoreDetailModelAlliance_2022
    {
        [DataMember]
        public string alliance { get; set; }

        [DataMember]
        public string taxiRobot1 { get; set; }

        [DataMember]
        public string taxiRobot2 { get; set; }

        [DataMember]
        public string taxiRobot3 { get; set; }

        [DataMember]
        public string endgameRobot1 { get; set; }

        [DataMember]
        public string endgameRobot2 { get; set; }

        [DataMember]
        public string endgameRobot3 { get; set; }

        [DataMember]
        public int autoCargoLowerNear { get; set; }

        [DataMember]
        public int autoCargoLowerFar { get; set; }

        [DataMember]
        public int autoCargoLowerBlue { get; set; }

        [DataMember]
        public int autoCargoLowerRed { get; set; }

        [DataMember]
        public int autoCargoUpperNear { get; set; }

        [DataMember]
        public int autoCargoUpperFar { get; set; }

        [DataMember]
        public int autoCargoUpperBlue { get; set; }

        [DataMember]
        public int autoCargoUpperRed { get; set; }

        [DataMember]
        public int autoCargoLowerTotal { get; set; }

        [DataMember]
        public int autoCargoUpperTotal { get; set; }

        [DataMember]
        public int teleopCargoLowerNear { get; set; }

        [DataMember]
        public int teleopCargoLowerFar { get; set; }

        [DataMember]
        public int teleopCargoLowerBlue { get; set; }

        [DataMember]
        public int teleopCargoLowerRed { get; set; }

        [DataMember]
        public int teleopCargoUpperNear { get; set; }

        [DataMember]
        public int teleopCargoUpperFar { get; set; }

        [DataMember]
        public int teleopCargoUpperBlue { get; set; }

        [DataMember]
        public int teleopCargoUpperRed { get; set; }

        [DataMember]
        public int teleopCargoLowerTotal { get; set; }

        [DataMember]
        public int teleopCargoUpperTotal { get; set; }

        [DataMember]
        public int autoTaxiPoints { get; set; }

        [DataMember]
        public int autoCargoPoints { get; set; }

        [DataMember]
        public int autoPoints { get; set; }

        [DataMember]
        public bool quintetAchieved { get; set; }

        [DataMember]
        public int teleopCargoPoints { get; set; }

        [DataMember]
        public int endgamePoints { get; set; }

        [DataMember]
        public int teleopPoints { get; set; }

        [DataMember]
        public bool cargoBonusRankingPoint { get; set; }

        [DataMember]
        public bool hangarBonusRankingPoint { get; set; }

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

    /// <summary>
    /// Root contract for the export. The list is written under the name MatchScores.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EventScoreDetails", Namespace = "")]
    public class ScoreDetailsModelReturn_2022
    {
        [DataMember(Name = "MatchScores")]
        public List<ScoreDetailModel_2022> matches { get; set; }
    }
}
