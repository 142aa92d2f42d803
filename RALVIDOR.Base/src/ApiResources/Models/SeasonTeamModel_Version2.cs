/*
 * Team profile for a season, serialized as Team in the empty namespace, with names, school,
 * location, website, rookie year, robot name and district codes.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.Models
{
	[Serializable]
	[DataContract(Name = "Team", Namespace = "")]
	[KnownType(typeof(SeasonTeamModel_Version2))]
	public class SeasonTeamModel_Version2
	{
		/// <summary>
		/// An int, so it reads as 0 when not supplied.
		/// </summary>
		[DataMember]
		public int teamNumber { get; set; }

		[DataMember]
		public string nameFull { get; set; }

		[DataMember]
		public string nameShort { get; set; }

		[DataMember]
		public string schoolName { get; set; }

		[DataMember]
		public string city { get; set; }

		[DataMember]
		public string stateProv { get; set; }

		[DataMember]
		public string country { get; set; }

		[DataMember]
		public string website { get; set; }

		/// <summary>
		/// Nullable, so the year may be absent.
		/// </summary>
		[DataMember]
		public int? rookieYear { get; set; }

		[DataMember]
		public string robotName { get; set; }

		[DataMember]
		public string districtCode { get; set; }

		[DataMember]
		public string homeCMP { get; set; }

	}
}
