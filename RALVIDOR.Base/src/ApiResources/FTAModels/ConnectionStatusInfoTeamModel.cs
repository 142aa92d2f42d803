/*
 * Per-team connection entry serialized as Team, reporting whether a WPA key exists and a text
 * status for it.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "Team", Namespace = "")]
	public class ConnectionStatusInfoTeamModel
	{
		[DataMember]
		public int teamNumber { get; set; }

		[DataMember]
		public bool WPAKeyExists { get; set; }

		[DataMember]
		public string WPAKeyStatus { get; set; }
	}
}
