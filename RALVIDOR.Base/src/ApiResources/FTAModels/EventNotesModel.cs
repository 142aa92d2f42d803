/*
 * Collection envelope serialized as EventNotes, pairing the note list with a separately set count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "EventNotes", Namespace = "")]
	[KnownType(typeof(EventNotesModel))]
	public class EventNotesModel
	{
		[DataMember]
		public List<EventNoteModel> EventNotes { get; set; }

		/// <summary>
		/// Not derived from the list; assign it separately.
		/// </summary>
		[DataMember]
		public int noteCount { get; set; }
	}
}
