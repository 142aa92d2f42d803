/*
 * Request body for creating or changing a match note: the level is a string, and playNumber and
 * teamNumber are nullable so a note can leave either out.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(MatchNoteCreateModifyModel))]
    public class MatchNoteCreateModifyModel
    {
        [DataMember]
        public string noteText { get; set; }

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        [DataMember]
        public int? playNumber { get; set; }

        [DataMember]
        public int? teamNumber { get; set; }
    }
}
