/*
 * Describes one match's scoring record: its level and number, three plate color strings, and a
 * list of per-alliance breakdowns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2018.ApiModels
{
    [Serializable]
    [DataContract(Name = "Score_2018", Namespace = "")]
    public class ScoreDetailModel_2018
    {
        [DataMember]
        public string matchLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        [DataMember]
        public string switchLeftNearColor { get; set; }

        [DataMember]
        public string switchRightNearColor { get; set; }

        [DataMember]
        public string scaleNearColor { get; set; }

        /// <summary>
        /// Order = 99 places Alliances after the other members, which have no Order and so
        /// serialize first.
        /// </summary>
        [DataMember(Order = 99)]
        public List<ScoreDetailModelAlliance_2018> Alliances { get; set; }
    }
}
