/*
 * Merges a match schedule with its results in one data contract: the EventHybridSchedule root
 * holds a Schedule list, and each HybridSchedule entry has the planned startTime of the schedule
 * model together with actualStartTime, postResultTime and per-alliance scores of the results
 * model. Each entry ends with its teams, marked for surrogate and disqualified status.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Policy;



namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(EventScheduleHybridModel))]
    [DataContract(Name = "EventHybridSchedule", Namespace = "")]
    public class EventScheduleHybridModel
    {
        [DataMember(Name = "Schedule")]
        public List<ScheduleHybridModel> schedule { get; set; }
    }

    [Serializable]
    [DataContract(Name = "HybridSchedule", Namespace = "")]
    public class ScheduleHybridModel
    {
        [DataMember]
        public string description { get; set; }

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        [DataMember]
        public DateTime? startTime { get; set; }

        [DataMember]
        public DateTime? actualStartTime { get; set; }

        [DataMember]
        public DateTime? postResultTime { get; set; }

        /// <summary>
        /// All six scores are nullable, so an entry for a match without results can carry null
        /// scores instead of 0.
        /// </summary>
        [DataMember]
        public int? scoreRedFinal { get; set; }

        [DataMember]
        public int? scoreRedFoul { get; set; }

        [DataMember]
        public int? scoreRedAuto { get; set; }

        [DataMember]
        public int? scoreBlueFinal { get; set; }

        [DataMember]
        public int? scoreBlueFoul { get; set; }

        [DataMember]
        public int? scoreBlueAuto { get; set; }

        /// <summary>
        /// Order 99 makes Teams the last element of each entry.
        /// </summary>
        [DataMember(Order = 99)]
        public List<ScheduleHybridModelTeam> Teams { get; set; }
    }

    [Serializable]
    [DataContract(Name = "Team", Namespace = "")]
    public class ScheduleHybridModelTeam
    {
        /// <summary>
        /// teamNumber and dq are nullable here, so either may be absent as null; surrogate is a
        /// plain bool and defaults to false.
        /// </summary>
        [DataMember]
        public int? teamNumber { get; set; }

        [DataMember]
        public string station { get; set; }

        [DataMember]
        public bool surrogate { get; set; }

        [DataMember]
        public bool? dq { get; set; }
    }
}
