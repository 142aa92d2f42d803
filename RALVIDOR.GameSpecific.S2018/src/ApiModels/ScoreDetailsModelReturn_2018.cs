/*
 * Wraps a list of match score records so that it serializes as an EventScoreDetails element, with
 * the list under MatchScores rather than the property name matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2018.ApiModels
{
    [Serializable]
    [KnownType(typeof(ScoreDetailsModelReturn_2018))]
    [DataContract(Name = "EventScoreDetails", Namespace = "")]
    public class ScoreDetailsModelReturn_2018
    {
        [DataMember(Name = "MatchScores")]
        public List<ScoreDetailModel_2018> matches { get; set; }
    }
}
