/*
 * Holds event data shapes. Two versioned listing envelopes share the contract name EventListings,
 * so their root element is the same and they differ only in the event item type.
 * EventBasicInfoModel is a plain class without contract attributes that collects one event's
 * identity, format, location, schedule and capacity. The rankings envelope and the two selector
 * classes complete the file. The selector classes both hold an event id and a description.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "EventListings")]
    [KnownType(typeof(SeasonEventListingsModel_Version1))]
    [Serializable]
    public class SeasonEventListingsModel_Version1
    {
        /// <summary>
        /// The list is serialized as "Events" while the property keeps its lowercase name.
        /// </summary>
        [DataMember(Name = "Events")]
        public List<SeasonEventModel_Version1> events { get; set; }

        [DataMember]
        public int eventCount { get; set; }
    }

    /// <summary>
    /// This uses the same contract name as version 1, so clients see the same root element name for
    /// either version.
    /// </summary>
    [DataContract(Namespace = "", Name = "EventListings")]
    [KnownType(typeof(SeasonEventListingsModel_Version2))]
    [Serializable]
    public class SeasonEventListingsModel_Version2
    {
        [DataMember(Name = "Events")]
        public List<SeasonEventModel_Version2> events { get; set; }

        [DataMember]
        public int eventCount { get; set; }
    }

    public class EventBasicInfoModel
    {
        public Guid RALVIDOREventId { get; set; }
        public string TournamentCode { get; set; }
        /// <summary>
        /// The type is named through Common.Base.Enums, fixing which of the two imported enum
        /// namespaces supplies it.
        /// </summary>
        public Common.Base.Enums.TournamentType TournamentType { get; set; }
        public AllianceSelectionType AllianceSelectionType { get; set; }
        public PlayoffSizeTypes PlayoffSizeType { get; set; }
        public int Season { get; set; }
        public bool IsPublic { get; set; }
        public string EventName { get; set; }
        public string EventVenue { get; set; }
        public string EventAddress { get; set; }
        public string EventCity { get; set; }
        public string EventState { get; set; }
        public string EventCountry { get; set; }
        public string EventWebsite { get; set; }
        public List<string> EventWebcasts { get; set; }
        public string DistrictName { get; set; }
        public string DistrictCode { get; set; }
        public int WeekNumber { get; set; }
        public TimeZoneInfo Timezone { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int TeamCapacity { get; set; }
    }

    [DataContract(Namespace = "", Name = "EventRankings")]
    [KnownType(typeof(EventRankingsModel))]
    [Serializable]
    public class EventRankingsModel
    {
        /// <summary>
        /// The list is serialized under the element name "Rankings".
        /// </summary>
        [DataMember(Name = "Rankings")]
        public List<TeamRankingModel> ranks { get; set; }
    }

    public class EventSelectedDataModel
    {
        public Guid RALVIDOREventId { get; set; }
        public string EventDescription { get; set; }
    }

    public class EventSelectorModel
    {
        public Guid RALVIDOREventId { get; set; }
        public string EventDescription { get; set; }
    }
}
