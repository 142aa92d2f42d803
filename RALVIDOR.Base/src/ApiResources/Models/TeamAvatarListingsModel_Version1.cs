/*
 * Describes one page of team avatar entries. Alongside the list, it carries the total count of
 * entries, the count on this page, the current page number and the total number of pages. It is
 * serialized with an empty namespace as TeamAvatarListings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "TeamAvatarListings")]
    [KnownType(typeof(TeamAvatarListingsModel_Version1))]
    [Serializable]
    public class TeamAvatarListingsModel_Version1
    {
        [DataMember]
        public List<TeamAvatarModel_Version1> teams { get; set; }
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
