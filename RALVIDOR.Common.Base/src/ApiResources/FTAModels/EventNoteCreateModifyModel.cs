/*
 * Request body carrying only the text used to create or change an event note.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(EventNoteCreateModifyModel))]
    public class EventNoteCreateModifyModel
    {
        [DataMember]
        public string noteText { get; set; }      
    }
}
