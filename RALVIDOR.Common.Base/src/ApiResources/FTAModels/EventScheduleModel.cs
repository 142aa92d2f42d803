/*
 * Carries a match schedule without results: an EventSchedule root with a Schedule list of
 * ScheduledMatch entries, each naming field, description, level, planned start time and match
 * number, and ending with its teams.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(EventScheduleModel))]
    [DataContract(Name = "EventSchedule", Namespace = "")]
    public class EventScheduleModel
    {
        [DataMember(Name = "Schedule")]
        public List<ScheduledMatchModel> schedule { get; set; }
    }

    [Serializable]
    [DataContract(Name = "ScheduledMatch", Namespace = "")]
    public class ScheduledMatchModel
    {
        [DataMember]
        public string field { get; set; }

        [DataMember]
        public string description { get; set; }

        [DataMember]
        public string level { get; set; }

        [DataMember]
        public DateTime? startTime { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        /// <summary>
        /// Order 99 puts Teams after the other members, which are written alphabetically.
        /// </summary>
        [DataMember(Order = 99)]
        public List<ScheduledMatchTeamModel> Teams { get; set; }
    }

    [Serializable]
    [DataContract(Name = "Team", Namespace = "")]
    public class ScheduledMatchTeamModel
    {
        /// <summary>
        /// A nullable teamNumber lets a team entry hold null where no number is given.
        /// </summary>
        [DataMember]
        public int? teamNumber { get; set; }

        [DataMember]
        public string station { get; set; }

        [DataMember]
        public bool surrogate { get; set; }
    }     
}
