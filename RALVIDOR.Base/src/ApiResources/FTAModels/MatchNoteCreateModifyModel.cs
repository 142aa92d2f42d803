/*
 * Input for a match note with no DataContract attribute; the level is a string, and play and team
 * numbers are nullable, so either can be omitted.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[KnownType(typeof(MatchNoteCreateModifyModel))]
	public class MatchNoteCreateModifyModel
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
	}
}
