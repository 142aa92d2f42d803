/*
 * Wraps a list of per-match score details under the contract name EventScoreDetails; the list
 * serializes as MatchScores, not as matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2019.ApiModels
{
    [KnownType(typeof(ScoreDetailsModelReturn_2019))]
    [DataContract(Name = "EventScoreDetails", Namespace = "")]
    [Serializable]
    public class ScoreDetailsModelReturn_2019
    {
        [DataMember(Name = "MatchScores")]
        public List<ScoreDetailModel_2019> matches { get; set; }
    }
}
