/*
 * Input carrying only note text; unlike the note read models it has no DataContract attribute.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[KnownType(typeof(EventNoteCreateModifyModel))]
	public class EventNoteCreateModifyModel
	{
		[DataMember]
		public string noteText { get; set; }
	}
}
