/*
 * Returns a note's Guid id with its recordVersion, the pair the event, match and team issue models
 * also carry; with no Name given, the contract takes the class name.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(NoteCreatedUpdatedModel))]
    [DataContract(Namespace = "")]
    public class NoteCreatedUpdatedModel
    {
        [DataMember]
        public Guid noteId { get; set; }

        [DataMember]
        public UInt64 recordVersion { get; set; }
    }
}
