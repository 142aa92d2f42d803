/*
 * Data contracts for rankings, alliance selections, match results, schedules, season events and
 * summaries, teams and avatars, shaped for the data contract serializer. Each type sets its
 * element name in its DataContract attribute and uses an empty namespace, so the serialized
 * elements carry no namespace. Container types such as EventMatchResultsModel_Version1 and
 * EventScheduleModel_Version1 hold lists of per-match rows, and those rows hold lists of per-team
 * rows, so a whole event serializes as one nested tree. The classes hold only auto-properties and
 * no logic. Members without an Order are written alphabetically, and members given Order 99 are
 * written last.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.Models
{
    /// <summary>
    /// No member here has an Order, so the serializer writes them alphabetically rather than in
    /// declaration order: dq comes first and wins comes last.
    /// </summary>
    [DataContract(Name = "TeamRanking", Namespace = "")]
    [Serializable]
    public class TeamRankingModel
    {
        [DataMember]
        public int rank { get; set; }

        [DataMember]
        public int teamNumber { get; set; }

        /// <summary>
        /// The six sortOrder values are decimal, unlike the int counts around them, so fractional
        /// values keep their exact digits when serialized.
        /// </summary>
        [DataMember]
        public decimal sortOrder1 { get; set; }

        [DataMember]
        public decimal sortOrder2 { get; set; }

        [DataMember]
        public decimal sortOrder3 { get; set; }

        [DataMember]
        public decimal sortOrder4 { get; set; }

        [DataMember]
        public decimal sortOrder5 { get; set; }

        [DataMember]
        public decimal sortOrder6 { get; set; }

        [DataMember]
        public int wins { get; set; }

        [DataMember]
        public int losses { get; set; }

        [DataMember]
        public int ties { get; set; }

        [DataMember]
        public decimal qualAverage { get; set; }

        [DataMember]
        public int dq { get; set; }

        [DataMember]
        public int matchesPlayed { get; set; }
    }

    /// <summary>
    /// The contract name AllianceSelection is also used by AllianceSelectionModel_Version2, so both
    /// versions produce the same root element name and differ only in their members.
    /// </summary>
    [DataContract (Name="AllianceSelection", Namespace="")]
    [Serializable]
    [KnownType(typeof(AllianceSelectionModel_Version1))]
    public class AllianceSelectionModel_Version1
    {
        /// <summary>
        /// The list is written under the element name Alliances rather than the property name, so
        /// renaming the property leaves the output unchanged, but changing Name alters it.
        /// </summary>
        [DataMember(Name="Alliances")]
        public List<AllianceModel_Version1> alliances { get; set; }
        [DataMember]
        public int count { get; set; }
    }

    [DataContract(Name = "Alliance", Namespace = "")]
    [Serializable]
    public class AllianceModel_Version1
    {
        [DataMember]
        public int    number { get; set; }
        [DataMember]
        public int?   captain { get; set; }
        [DataMember]
        public int?   round1 { get; set; }
        [DataMember]
        public int?   round2 { get; set; }
        [DataMember]
        public int?   round3 { get; set; }
        [DataMember]
        public int?   backup { get; set; }
        [DataMember]
        public int?   backupReplaced { get; set; }
    }
    /// <summary>
    /// The scores here are plain int, so a match with no score reads as 0.
    /// ScheduleHybridModel_Version1 uses int? for the same fields.
    /// </summary>
    [DataContract(Name="Match", Namespace="")]
    [Serializable]
    public class MatchResultModel_Version1
    {
        [DataMember]
        public DateTime?   autoStartTime { get; set; }
        [DataMember]
        public string description { get; set; }
        [DataMember]
        public string level { get; set; }
        [DataMember]
        public int    matchNumber { get; set; }
        [DataMember]
        public int    scoreRedFinal { get; set; }
        [DataMember]
        public int    scoreRedFoul { get; set; }
        [DataMember]
        public int    scoreRedAuto { get; set; }
        [DataMember]
        public int    scoreBlueFinal { get; set; }
        [DataMember]
        public int    scoreBlueFoul { get; set; }
        [DataMember]
        public int    scoreBlueAuto { get; set; }
        /// <summary>
        /// Order 99 puts Teams after every member that has no Order. Without it, alphabetical
        /// sorting would place Teams among the score fields.
        /// </summary>
        [DataMember (Order = 99)]
        public List<MatchResultTeamModel_Version1> Teams { get; set; }
    }

    /// <summary>
    /// Several classes in this file share the contract name Team in the empty namespace, so the
    /// element name alone doesn't identify the class; the declared type of the containing list
    /// decides which class is read.
    /// </summary>
    [DataContract(Name = "Team", Namespace = "")]
    [Serializable]
    public class MatchResultTeamModel_Version1
    {
        [DataMember]
        public int    teamNumber { get; set; }
        [DataMember]
        public string station { get; set; }
        [DataMember]
        public bool   dq { get; set; }
    }

    [DataContract(Name = "EventMatchResults", Namespace = "")]
    [Serializable]
    [KnownType(typeof(EventMatchResultsModel_Version1))]
    public class EventMatchResultsModel_Version1
    {
        [DataMember(Name="Matches")]
        public List<MatchResultModel_Version1> matches { get; set; }
    }

    [DataContract(Name = "ScheduledMatch", Namespace = "")]
    [Serializable]
    public class ScheduledMatchModel_Version1
    {
        [DataMember]
        public string description { get; set; }
        [DataMember]
        public string level { get; set; }
        [DataMember]
        public DateTime?   startTime { get; set; }
        [DataMember]
        public int    matchNumber { get; set; }
        [DataMember(Order = 99)]
        public List<ScheduledMatchTeamModel_Version1> Teams { get; set; }
    }

    [DataContract(Name = "Team", Namespace = "")]
    [Serializable]
    public class ScheduledMatchTeamModel_Version1
    {
        /// <summary>
        /// teamNumber is nullable here, unlike in MatchResultTeamModel_Version1, so a scheduled
        /// slot can be serialized without a team number.
        /// </summary>
        [DataMember]
        public int? teamNumber { get; set; }
        [DataMember]
        public string station { get; set; }
        [DataMember]
        public bool surrogate { get; set; }
    }

    [DataContract(Name = "EventSchedule", Namespace = "")]
    [Serializable]
    [KnownType(typeof(EventScheduleModel_Version1))]
    public class EventScheduleModel_Version1
    {
        [DataMember(Name="Schedule")]
        public List<ScheduledMatchModel_Version1> schedule { get; set; }
    }

    /// <summary>
    /// Combines the scheduled-match fields with the Match score fields, with the scores as int?, so
    /// a row without results carries null scores instead of zeros.
    /// </summary>
    [DataContract(Name = "HybridSchedule", Namespace = "")]
    [Serializable]
    public class ScheduleHybridModel_Version1
    {
        [DataMember]
        public string description { get; set; }
        [DataMember]
        public string level { get; set; }
        [DataMember]
        public int    matchNumber { get; set; }
        [DataMember]
        public DateTime?   startTime { get; set; }
        [DataMember]
        public int?    scoreRedFinal { get; set; }
        [DataMember]
        public int?    scoreRedFoul { get; set; }
        [DataMember]
        public int?    scoreRedAuto { get; set; }
        [DataMember]
        public int?    scoreBlueFinal { get; set; }
        [DataMember]
        public int?    scoreBlueFoul { get; set; }
        [DataMember]
        public int?    scoreBlueAuto { get; set; }
        [DataMember(Order = 99)]
        public List<ScheduleHybridModelTeam_Version1> Teams { get; set; }
    }

    [DataContract(Name = "Team", Namespace = "")]
    [Serializable]
    public class ScheduleHybridModelTeam_Version1
    {
        [DataMember]
        public  int?  teamNumber { get; set; }
        [DataMember]
        public string station { get; set; }
        [DataMember]
        public bool   surrogate { get; set; }
        /// <summary>
        /// dq is bool? here, so this team row can leave disqualification unset, whereas
        /// MatchResultTeamModel_Version1 always writes true or false.
        /// </summary>
        [DataMember]
        public bool?  dq { get; set; }
    }

    [DataContract(Name = "EventHybridSchedule", Namespace = "")]
    [Serializable]
    [KnownType(typeof(EventScheduleHybridModel_Version1))]
    public class EventScheduleHybridModel_Version1
    {
        [DataMember(Name = "Schedule")]
        public List<ScheduleHybridModel_Version1> schedule { get; set; }
    }

    [DataContract(Name = "Event", Namespace = "")]
    [Serializable]
    [KnownType(typeof(SeasonEventModel_Version1))]
    public class SeasonEventModel_Version1
    {
        [DataMember]
        public string code { get; set; }
        [DataMember]
        public string divisionCode { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string type { get; set; }
        [DataMember]
        public string districtCode { get; set; }
        [DataMember]
        public string venue { get; set; }
        [DataMember]
        public string city { get; set; }
        [DataMember]
        public string stateprov { get; set; }
        [DataMember]
        public string country { get; set; }
        /// <summary>
        /// dateStart and dateEnd are non-nullable, so they are always written, and a value never
        /// set serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime dateStart { get; set; }
        [DataMember]
        public DateTime dateEnd { get; set; }
    }

    [DataContract(Name = "SeasonSummary", Namespace = "")]
    [Serializable]
    [KnownType(typeof(SeasonSummaryModel_Version1))]
    public class SeasonSummaryModel_Version1
    {
        [DataMember]
        public DateTime? selvibexChampionship { get; set; }
        [DataMember]
        public int eventCount { get; set; }
        [DataMember]
        public string gameName { get; set; }
        [DataMember]
        public DateTime? kickoff { get; set; }
        [DataMember]
        public int rookieStart { get; set; }
        [DataMember]
        public int teamCount { get; set; }
    }

    [DataContract(Name = "Team", Namespace = "")]
    [Serializable]
    [KnownType(typeof(SeasonTeamModel_Version1))]
    public class SeasonTeamModel_Version1
    {
        [DataMember]
        public int teamNumber { get; set; }
        [DataMember]
        public string nameFull { get; set; }
        [DataMember]
        public string nameShort { get; set; }
        [DataMember]
        public string city { get; set; }
        [DataMember]
        public string stateProv { get; set; }
        [DataMember]
        public string country { get; set; }
        /// <summary>
        /// Nullable, so a team record can be serialized without a rookie year instead of with 0.
        /// </summary>
        [DataMember]
        public int? rookieYear { get; set; }
        [DataMember]
        public string robotName { get; set; }
        [DataMember]
        public string districtCode { get; set; }
    }

    [DataContract(Name = "TeamAvatar", Namespace = "")]
    [Serializable]
    [KnownType(typeof(TeamAvatarModel_Version1))]
    public class TeamAvatarModel_Version1
    {
        [DataMember]
        public int teamNumber { get; set; }
        /// <summary>
        /// Held as a plain string; nothing in this model encodes or decodes it.
        /// </summary>
        [DataMember]
        public string encodedAvatar { get; set; }
    }
}
