/*
 * Returns event notes: an EventNotes root holds the note list plus a separately set noteCount, and
 * each Note carries its text, Guid id, add and update times with the users behind them, a deletion
 * flag and an unsigned 64-bit recordVersion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(EventNotesModel))]
    [DataContract(Namespace = "", Name = "EventNotes")]
    public class EventNotesModel
    {       
        [DataMember]
        public List<EventNoteModel> EventNotes { get; set; }

        [DataMember]
        public int noteCount { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "", Name = "Note")]
    public class EventNoteModel
    {
        [DataMember]
        public string note { get; set; }

        [DataMember]
        public Guid noteId { get; set; }
        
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

        /// <summary>
        /// Pairs with noteId in the same way NoteCreatedUpdatedModel does.
        /// </summary>
        [DataMember]
        public UInt64 recordVersion { get; set; }
    }
}
