/*
 * Read model for one event note, serialized as Note in the empty namespace, with audit fields for
 * who and when it was added or updated.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "Note", Namespace = "")]
	public class EventNoteModel
	{
		[DataMember]
		public string note { get; set; }

		[DataMember]
		public Guid noteId { get; set; }

		/// <summary>
		/// Nullable, so a note may carry no timestamp for either event.
		/// </summary>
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
		public ulong recordVersion { get; set; }
	}
}
