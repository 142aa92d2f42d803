/*
 * Envelope serialized as MatchNotes that holds match notes and a count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "MatchNotes", Namespace = "")]
	[KnownType(typeof(MatchNotesModel))]
	public class MatchNotesModel
	{
		[DataMember]
		public List<MatchNoteModel> MatchNotes { get; set; }

		/// <summary>
		/// Assigned separately; nothing here ties it to MatchNotes.Count.
		/// </summary>
		[DataMember]
		public int noteCount { get; set; }
	}
}
