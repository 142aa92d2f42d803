/*
 * Envelope serialized as TeamIssues that holds issue records and a count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "TeamIssues", Namespace = "")]
	[KnownType(typeof(TeamIssuesModel))]
	public class TeamIssuesModel
	{
		[DataMember]
		public List<TeamIssueModel> TeamIssues { get; set; }

		/// <summary>
		/// Named noteCount as in the note envelopes, and set apart from the list.
		/// </summary>
		[DataMember]
		public int noteCount { get; set; }

	}
}
