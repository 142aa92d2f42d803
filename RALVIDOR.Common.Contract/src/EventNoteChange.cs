/*
 * Describes one change to an event note as a data contract; each member is serialized under a
 * short name P1 to P7 instead of its property name, so renaming a property keeps the wire format
 * but changing a Name string breaks readers.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Contract
{
    [DataContract]
    public class EventNoteChange
    {
        [DataMember(Name = "P1")] 
        public EventNoteTypes NoteType { get; set; }

        [DataMember(Name = "P2")]
        public Guid RALVIDORNoteId { get; set; }

        [DataMember(Name = "P3")]
        public ulong? RecordVersion { get; set; }

        [DataMember(Name = "P4")]
        public EventNoteChangeTypes Type { get; set; }

        [DataMember(Name = "P5")]
        public string RALVIDORDeviceIdentification { get; set; }

        [DataMember(Name = "P6")]
        public DateTime CurrentTimeStamp { get; set; }

        [DataMember(Name = "P7")]
        public DateTime? PreviousTimeStamp { get; set; }
    }
}
