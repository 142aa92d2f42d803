/*
 * One bypass entry, serialized as BypassedTeam with no XML namespace; the members keep their
 * lowercase property names as element names.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "BypassedTeam", Namespace = "")]
	public class BypassStatusInfoTeamModel
	{
		[DataMember]
		public int teamNumber { get; set; }

		[DataMember]
		public int matchNumber { get; set; }

		/// <summary>
		/// The level is plain text here, not an enum.
		/// </summary>
		[DataMember]
		public string tournamentLevel { get; set; }
	}
}
