/*
 * Data contracts for 2017 match score details: a return wrapper holds a list of matches, and each
 * match carries its level, its number and a list of per-alliance records. Each alliance record
 * holds that alliance's robot auto states, fuel counts, rotor and touchpad states, ranking point
 * flags, foul counts and point breakdown. All three contracts use an empty namespace, and the
 * DataMember attributes set the member names and order on the wire.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace RALVIDOR.GameSpecific.S2017.ApiModels
{
  /// <summary>
  /// Serialized under the contract name Score_2017 rather than the class name.
  /// </summary>
  [Serializable]
  [DataContract(Name = "Score_2017", Namespace = "")]
  public class ScoreDetailModel_2017
  {
    [DataMember]
    public string matchLevel { get; set; }

    [DataMember]
    public int matchNumber { get; set; }

    ///orders the fields in the JSON object
    [DataMember(Order = 99)]
    public List<ScoreDetailModelAlliance_2017> Alliances { get; set; }
  }

  /// <summary>
  /// Robot auto states and touchpads are strings here, whereas ScoringElementChangedData carries
  /// them as RobotAutoType and EndGameType values.
  /// </summary>
  [Serializable]
  [DataContract(Name = "Alliance", Namespace = "")]
  public class ScoreDetailModelAlliance_2017
  {
    [DataMember]
    public string alliance { get; set; }

    [DataMember]
    public string robot1Auto { get; set; }

    [DataMember]
    public string robot2Auto { get; set; }

    [DataMember]
    public string robot3Auto { get; set; }

    [DataMember]
    public int autoFuelLow { get; set; }

    [DataMember]
    public int autoFuelHigh { get; set; }

    [DataMember]
    public bool rotor1Auto { get; set; }

    [DataMember]
    public bool rotor2Auto { get; set; }

    [DataMember]
    public bool rotor1Engaged { get; set; }

    [DataMember]
    public bool rotor2Engaged { get; set; }

    [DataMember]
    public bool rotor3Engaged { get; set; }

    [DataMember]
    public bool rotor4Engaged { get; set; }

    [DataMember]
    public int teleopFuelLow { get; set; }

    [DataMember]
    public int teleopFuelHigh { get; set; }

    [DataMember]
    public string touchpadNear { get; set; }

    [DataMember]
    public string touchpadMiddle { get; set; }

    [DataMember]
    public string touchpadFar { get; set; }

    [DataMember]
    public bool kPaRankingPointAchieved { get; set; }

    [DataMember]
    public bool rotorRankingPointAchieved { get; set; }

    [DataMember]
    public int foulCount { get; set; }

    [DataMember]
    public int techFoulCount { get; set; }

    [DataMember]
    public int autoPoints { get; set; }

    [DataMember]
    public int autoMobilityPoints { get; set; }

    [DataMember]
    public int autoRotorPoints { get; set; }

    [DataMember]
    public int autoFuelPoints { get; set; }

    [DataMember]
    public int teleopPoints { get; set; }

    [DataMember]
    public int teleopFuelPoints { get; set; }

    [DataMember]
    public int teleopRotorPoints { get; set; }

    [DataMember]
    public int teleopTakeoffPoints { get; set; }

    [DataMember]
    public int kPaBonusPoints { get; set; }

    [DataMember]
    public int rotorBonusPoints { get; set; }

    [DataMember]
    public int adjustPoints { get; set; }

    [DataMember]
    public int foulPoints { get; set; }

    [DataMember]
    public int totalPoints { get; set; }
  }

  [Serializable]
  [DataContract(Name = "EventScoreDetails", Namespace = "")]
  [KnownType(typeof(ScoreDetailsModelReturn_2017))]
  public class ScoreDetailsModelReturn_2017
  {
    /// <summary>
    /// Written as MatchScores on the wire, so readers must use that name, not matches.
    /// </summary>
    [DataMember(Name = "MatchScores")]
    public List<ScoreDetailModel_2017> matches { get; set; }
  }
}
