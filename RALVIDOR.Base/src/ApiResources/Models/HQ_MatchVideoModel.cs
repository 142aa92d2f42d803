/*
 * Describes one match video link, keyed by event code, tournament level, match number and play
 * number. The level is carried twice, as text and as the TournamentLevel enum. Both are data
 * members, so both are sent, and nothing here keeps them in step.
 */
using System;
using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "HQ_MatchVideo")]
    [KnownType(typeof(HQ_MatchVideoModel))]
    [Serializable]
    public class HQ_MatchVideoModel
    {
        [DataMember] public string eventCode { get; set; }
        [DataMember] public string tournamentLevel { get; set; }
        [DataMember] public TournamentLevel tournamentLevelEnum { get; set; }
        [DataMember] public int matchNumber { get; set; }
        [DataMember] public int playNumber { get; set; }
        [DataMember] public string videoLink { get; set; }
    }
}
