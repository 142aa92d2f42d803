/*
 * Describes award results: an envelope holding a list of award assignments, each tied to an award,
 * an event and optionally a team or person. Both contracts use an empty namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "Awards")]
    [KnownType(typeof(AwardsModel))]
    [Serializable]
    public class AwardsModel
    {
        /// <summary>
        /// The Name on the data member serializes the list as "Awards", while the property stays
        /// lowercase in code.
        /// </summary>
        [DataMember(Name = "Awards")]public List<AwardAssignmentModel> awards { get; set; }
    }

    [DataContract(Namespace = "", Name = "Award")]    
    [Serializable]
    public class AwardAssignmentModel
    {
        [DataMember] public int awardId { get; set; }
        /// <summary>
        /// The team and event keys are nullable, so an assignment can be serialized without a team
        /// or without an event.
        /// </summary>
        [DataMember] public int? teamId { get; set; }
        [DataMember] public int? eventId { get; set; }
        [DataMember] public int? eventDivisionId { get; set; }
        [DataMember] public string eventCode { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public int series { get; set; }
        [DataMember] public int? teamNumber { get; set; }
        [DataMember] public string schoolName { get; set; }
        [DataMember] public string fullTeamName { get; set; }
        [DataMember] public string person { get; set; }
    }
}
