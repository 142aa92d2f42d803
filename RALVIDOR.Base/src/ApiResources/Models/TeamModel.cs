/*
 * Holds two versioned team listing envelopes. Both share the contract name TeamListings and the
 * same paging fields, so a client sees the same root element and counts for either version. They
 * differ only in the team item type. The fields give a total team count, the count on this page,
 * the current page number and the page total.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "TeamListings")]
    [KnownType(typeof(SeasonTeamListingsModel_Version1))]
    [Serializable]
    public class SeasonTeamListingsModel_Version1
    {
        [DataMember]
        public List<SeasonTeamModel_Version1> teams { get; set; }
        [DataMember]
        public int teamCountTotal { get; set; }
        [DataMember]
        public int teamCountPage { get; set; }
        [DataMember]
        public int pageCurrent { get; set; }
        [DataMember]
        public int pageTotal { get; set; }
    }

    [DataContract(Namespace = "", Name = "TeamListings")]
    [KnownType(typeof(SeasonTeamListingsModel_Version2))]
    [Serializable]
    public class SeasonTeamListingsModel_Version2
    {
        /// <summary>
        /// Only this list's item type separates version 2 from version 1.
        /// </summary>
        [DataMember]
        public List<SeasonTeamModel_Version2> teams { get; set; }
        [DataMember]
        public int teamCountTotal { get; set; }
        [DataMember]
        public int teamCountPage { get; set; }
        [DataMember]
        public int pageCurrent { get; set; }
        [DataMember]
        public int pageTotal { get; set; }
    }
}
