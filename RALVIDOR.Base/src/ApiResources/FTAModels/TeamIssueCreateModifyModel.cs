/*
 * Input for a team issue, shaped like MatchNoteCreateModifyModel plus issueType and
 * resolutionStatus strings, with no DataContract attribute.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[KnownType(typeof(TeamIssueCreateModifyModel))]
	public class TeamIssueCreateModifyModel
	{
		[DataMember]
		public string noteText { get; set; }
		[DataMember]
		public string tournamentLevel { get; set; }
		[DataMember]
		public int matchNumber { get; set; }
		[DataMember]
		public int? playNumber { get; set; }
		[DataMember]
		public int? teamNumber { get; set; }
		/// <summary>
		/// Free text, not an enum, so the type checks no values.
		/// </summary>
		[DataMember]
		public string issueType { get; set; }
		[DataMember]
		public string resolutionStatus { get; set; }
	}
}
