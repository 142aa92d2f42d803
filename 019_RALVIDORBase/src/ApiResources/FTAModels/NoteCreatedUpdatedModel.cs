using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	/// <summary>
	/// The empty contract name leaves the serializer to choose the element name.
	/// </summary>
	[Serializable]
	[DataContract(Name = "", Namespace = "")]
	[KnownType(typeof(NoteCreatedUpdatedModel))]
	public class NoteCreatedUpdatedModel
	{
		[DataMember]
		public Guid noteId { get; set; }

		[DataMember]
		public ulong recordVersion { get; set; }
	}
}
