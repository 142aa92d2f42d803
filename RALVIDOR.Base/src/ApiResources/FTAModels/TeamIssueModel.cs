/*
 * Read model for one team issue, also serialized under the contract name Note, combining the
 * match-note fields with an issue type and a resolution status.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "Note", Namespace = "")]
	public class TeamIssueModel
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
		/// Non-nullable here, while the create model allows a null team number.
		/// </summary>
		[DataMember]
		public int teamNumber { get; set; }

		[DataMember]
		public string issueType { get; set; }

		/// <summary>
		/// Plain string; this type enforces no set of allowed values.
		/// </summary>
		[DataMember]
		public string resolutionStatus { get; set; }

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
