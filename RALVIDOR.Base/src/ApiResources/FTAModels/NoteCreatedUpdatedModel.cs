using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	/// <summary>
	/// The contract name defaults to the class name.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "")]
	[KnownType(typeof(NoteCreatedUpdatedModel))]
	public class NoteCreatedUpdatedModel
	{
		[DataMember]
		public Guid noteId { get; set; }

		[DataMember]
		public ulong recordVersion { get; set; }
	}
}
