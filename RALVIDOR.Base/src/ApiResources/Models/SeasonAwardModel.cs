/*
 * Describes the season's award catalogue: each entry has an id, an event type, a description and
 * whether it goes to a person. The entry contract is named "Award", the same name as
 * AwardAssignmentModel, so both serialize to an Award element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "Award")]
    [Serializable]
    public class SeasonAwardsModel
    {
        [DataMember] public int awardId { get; set; }
        [DataMember] public string eventType { get; set; }
        [DataMember] public string description { get; set; }
        [DataMember] public bool forPerson { get; set; }
    }

    [DataContract(Namespace = "", Name = "AwardListings")]
    [KnownType(typeof(SeasonAwardListingsModel))]
    [Serializable]
    public class SeasonAwardListingsModel
    {
        [DataMember] public List<SeasonAwardsModel> awards { get; set; }
    }
}
