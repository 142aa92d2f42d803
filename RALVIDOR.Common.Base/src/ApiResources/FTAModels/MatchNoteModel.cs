/*
 * Returns match notes: a MatchNotes root holds the note list and a separately set noteCount, and
 * each Note ties its text and Guid id to a match by level, match number and play number,
 * optionally to a team, and records add and update times, authors, a deletion flag and
 * recordVersion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(MatchNotesModel))]
    [DataContract(Namespace = "", Name = "MatchNotes")]
    public class MatchNotesModel
    {
        [DataMember]
        public List<MatchNoteModel> MatchNotes { get; set; }

        [DataMember]
        public int noteCount { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "", Name = "Note")]
    public class MatchNoteModel
    {
        [DataMember]
        public string note { get; set; }

        [DataMember]
        public Guid noteId { get; set; }

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        /// <summary>
        /// playNumber is a non-nullable int here while teamNumber stays nullable, matching the
        /// optional team of the create model.
        /// </summary>
        [DataMember]
        public int playNumber { get; set; }

        [DataMember]
        public int? teamNumber { get; set; }
        
        [DataMember]
        public DateTime? timeAdded { get; set; }

        [DataMember]
        public DateTime? timeUpdated { get; set; }

        [DataMember]
        public bool isDeleted { get; set; }

        [DataMember]
        public string whoAdded { get; set; }

        [DataMember]
        public string whoUpdated { get; set; }

        [DataMember]
        public UInt64 recordVersion { get; set; }
    }

    
}
