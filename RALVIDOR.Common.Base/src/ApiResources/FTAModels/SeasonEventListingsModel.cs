/*
 * Lists a season's events: an EventListings root with an Events list of SeasonEventModel entries
 * and an eventCount sent alongside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(SeasonEventListingsModel))]
    [DataContract(Name = "EventListings", Namespace = "")]
    public class SeasonEventListingsModel
    {
        [DataMember(Name = "Events")]
        public List<SeasonEventModel> events { get; set; }

        [DataMember]
        public int eventCount { get; set; }    
    }       
}
