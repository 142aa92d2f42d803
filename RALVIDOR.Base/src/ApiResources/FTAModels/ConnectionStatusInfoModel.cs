/*
 * Wrapper serialized as ConnectionStatusInfo in the empty namespace, carrying per-team connection
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "ConnectionStatusInfo", Namespace = "")]
	[KnownType(typeof(ConnectionStatusInfoModel))]
	public class ConnectionStatusInfoModel
	{
		/// <summary>
		/// Renamed on the wire to TeamStatuses.
		/// </summary>
		[DataMember(Name = "TeamStatuses")]
		public List<ConnectionStatusInfoTeamModel> teamStatuses { get; set; }
	}
}
