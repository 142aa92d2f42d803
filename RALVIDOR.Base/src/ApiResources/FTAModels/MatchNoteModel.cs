/*
 * Read model for one match note, serialized as Note like EventNoteModel, tying the text to a level
 * string, a match and play number, and optionally a team.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "Note", Namespace = "")]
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

		[DataMember]
		public int playNumber { get; set; }

		/// <summary>
		/// Nullable, unlike playNumber, so a note need not name a team.
		/// </summary>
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
		public ulong recordVersion { get; set; }
	}
}
