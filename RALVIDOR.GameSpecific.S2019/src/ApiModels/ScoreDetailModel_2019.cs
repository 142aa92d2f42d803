using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2019.ApiModels
{
    /// <summary>
    /// Expeected return of the scoring system 
    /// </summary>
    [Serializable]
    [DataContract(Name = "Score_2019", Namespace = "")]
    public class ScoreDetailModel_2019
    {
        /// <summary>
        /// The match level: Practice, Qualification, Playoff, test
        /// </summary>
        [DataMember]
        public string matchLevel { get; set; }
        /// <summary>
        /// The match number
        /// </summary>
        [DataMember]
        public int matchNumber { get; set; }
        /// <summary>
        /// The alliance associated to the post match data
        /// </summary>
        [DataMember(Order = 99)]
        public List<ScoreDetailModelAlliance_2019> Alliances { get; set; }
    }
}
