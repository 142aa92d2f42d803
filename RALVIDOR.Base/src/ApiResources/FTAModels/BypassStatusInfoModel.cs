/*
 * Serializable wrapper for a list of team bypass records, written under the contract name
 * BypassStatusInfo with no XML namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.FTAModels
{
	[Serializable]
	[DataContract(Name = "BypassStatusInfo", Namespace = "")]
	[KnownType(typeof(BypassStatusInfoModel))]
	public class BypassStatusInfoModel
	{
		/// <summary>
		/// Element name is TeamBypasses on the wire.
		/// </summary>
		[DataMember(Name = "TeamBypasses")]
		public List<BypassStatusInfoTeamModel> teamBypasses { get; set; }
	}
}
