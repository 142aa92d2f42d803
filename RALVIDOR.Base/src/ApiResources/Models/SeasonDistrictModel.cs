/*
 * Describes the season's district list: entries with a code and a name, plus a count. Each single
 * entry is serialized under the contract name "Districts", and the envelope is named
 * DistrictListings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.Models
{
     [DataContract(Namespace = "", Name = "Districts")]
     [Serializable]
     public class SeasonDistrictModel
     {
          [DataMember] public string code { get; set; }
          [DataMember] public string name { get; set; }
     }

    [DataContract(Namespace = "", Name = "DistrictListings")]
    [KnownType(typeof(SeasonDistrictListingsModel))]
    [Serializable]
    public class SeasonDistrictListingsModel
    {
        [DataMember] public List<SeasonDistrictModel> districts { get; set; }
        [DataMember] public int districtCount { get; set; }
    }
}
