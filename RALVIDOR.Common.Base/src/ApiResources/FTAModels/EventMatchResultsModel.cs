/*
 * Carries event match results as a data contract: an EventMatchResults root with a Matches list,
 * each Match holding times, level, number, red and blue final, foul and auto scores, and a list of
 * teams with station and disqualification. Namespace "" keeps the elements out of any XML
 * namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(EventMatchResultsModel))]
    [DataContract(Name = "EventMatchResults", Namespace = "")]
    public class EventMatchResultsModel
    {
        [DataMember(Name = "Matches")]
        public List<MatchResultModel> matches { get; set; }
    }

    [Serializable]
    [DataContract(Name = "Match", Namespace = "")]
    public class MatchResultModel
    {
        [DataMember]
        public DateTime? actualStartTime { get; set; }

        [DataMember]
        public string description { get; set; }      

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        /// <summary>
        /// Scores are plain ints, so a score absent from the input reads as 0 rather than null,
        /// unlike the nullable scores of the hybrid schedule.
        /// </summary>
        [DataMember]
        public int scoreRedFinal { get; set; }

        [DataMember]
        public int scoreRedFoul { get; set; }

        [DataMember]
        public int scoreRedAuto { get; set; }

        [DataMember]
        public int scoreBlueFinal { get; set; }

        [DataMember]
        public int scoreBlueFoul { get; set; }
        
        [DataMember]
        public int scoreBlueAuto { get; set; }

        [DataMember]
        public DateTime? postResultTime { get; set; }

        /// <summary>
        /// Order 99 places Teams after every unordered member, which the serializer writes first in
        /// alphabetical order.
        /// </summary>
        [DataMember(Order = 99)]
        public List<MatchResultTeamModel> Teams { get; set; }

        [IgnoreDataMember]
        public DateTime? modifiedOn { get; set; }
    }

    [Serializable]
    [DataContract(Name = "Team", Namespace = "")]
    public class MatchResultTeamModel
    {
        [DataMember]
        public int teamNumber { get; set; }

        [DataMember]
        public string station { get; set; }

        [DataMember]
        public bool dq { get; set; }
    }
}
