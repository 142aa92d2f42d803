/*
 * Second set of data contracts that reuses most of the v1 contract names with added or renamed
 * members, such as tournamentLevel in place of level and extra timing fields. Two _Full subclasses
 * extend the match-result and hybrid-schedule rows with VideoUrl by inheriting the base contract
 * and adding one member. modifiedOn on the match-result and scheduled-match types lives on the
 * object but is kept out of serialization. RegistrationModel_Version2 carries page counters
 * alongside its list of records, and that list starts empty when the object is built in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Name = "AllianceSelection", Namespace = "")]
    [Serializable]
    [KnownType(typeof(AllianceSelectionModel_Version2))]
    public class AllianceSelectionModel_Version2
    {
        [DataMember(Name = "Alliances")]
        public List<AllianceModel_Version2> alliances { get; set; }
        [DataMember]
        public int count { get; set; }
    }

    [DataContract(Name = "Alliance", Namespace = "")]
    [Serializable]
    public class AllianceModel_Version2
    {
        [DataMember]
        public int number { get; set; }
        /// <summary>
        /// name is the only member added relative to AllianceModel_Version1. Alphabetical ordering
        /// writes it after captain and before number, not where it is declared.
        /// </summary>
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public int? captain { get; set; }
        [DataMember]
        public int? round1 { get; set; }
        [DataMember]
        public int? round2 { get; set; }
        [DataMember]
        public int? round3 { get; set; }
        [DataMember]
        public int? backup { get; set; }
        [DataMember]
        public int? backupReplaced { get; set; }
    }

    /// <summary>
    /// The base class has a DataContract, so this type carries its own as well. For the members to serialize,
    /// this type needs its own DataContract attribute, and the base contract's members stay in the
    /// output under the base's ordering.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class MatchResultModel_Version2_Full : MatchResultModel_Version2 {
           /// <summary>
           /// The DataContract on this class has no Name, so the contract name defaults to the
           /// class name: a Full instance serialized on its own uses the element
           /// MatchResultModel_Version2_Full, not Match.
           /// </summary>
           [DataMember]
            public string VideoUrl { get; set; }
    }

    /// <summary>
    /// Compared with MatchResultModel_Version1, level becomes tournamentLevel, autoStartTime
    /// becomes actualStartTime, and postResultTime is added. The contract name Match is unchanged,
    /// so the element name is the same across versions and only the members differ.
    /// </summary>
    [DataContract(Name = "Match", Namespace = "")]
    [Serializable]
    public class MatchResultModel_Version2 {
        [DataMember]
        public DateTime? actualStartTime { get; set; }

        [DataMember]
        public string description { get; set; }

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        [DataMember]
        public int scoreRedFinal { get; set; }

        [DataMember]
        public int scoreRedFoul { get; set; }

        [DataMember]
        public int scoreRedAuto { get; set; }

        [DataMember]
        public int scoreBlueFinal { get; set; }

        [DataMember]
        public int scoreBlueFoul { get; set; }

        [DataMember]
        public int scoreBlueAuto { get; set; }

        [DataMember]
        public DateTime? postResultTime { get; set; }

        [DataMember(Order = 99)]
        public List<MatchResultTeamModel_Version2> Teams { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps modifiedOn out of the output, and a deserialized instance leaves
        /// it null, so it only holds a value set in code.
        /// </summary>
        [IgnoreDataMember]
        public DateTime? modifiedOn { get; set; }
    }

    [DataContract(Name = "Team", Namespace = "")]
    [Serializable]
    public class MatchResultTeamModel_Version2
    {
        [DataMember]
        public int teamNumber { get; set; }

        [DataMember]
        public string station { get; set; }

        [DataMember]
        public bool dq { get; set; }
    }

    [DataContract(Name = "EventMatchResults", Namespace = "")]
    [Serializable]
    [KnownType(typeof(EventMatchResultsModel_Version2))]
    public class EventMatchResultsModel_Version2
    {
        [DataMember(Name = "Matches")]
        public List<MatchResultModel_Version2> matches { get; set; }
    }

    [DataContract(Name = "Registration", Namespace = "")]
    [Serializable]
    [KnownType(typeof(RegistrationModel_Version2))]
    public class RegistrationModel_Version2
    {
        /// <summary>
        /// DataContractSerializer creates instances without running constructors. Only objects made
        /// with new start with this empty list; a deserialized instance whose data lacks
        /// Registrations keeps registrations null.
        /// </summary>
        public RegistrationModel_Version2()
        {
            this.registrations = new List<RegistrationRecordModel_Version2>();
        }

        [DataMember(Name = "Registrations")]
        public List<RegistrationRecordModel_Version2> registrations { get; set; }
        /// <summary>
        /// These counters are plain values set by whoever fills the object. Nothing here ties
        /// registrationCountPage to registrations.Count or keeps pageCurrent within pageTotal.
        /// </summary>
        [DataMember]
        public int registrationCountTotal { get; set; }
        [DataMember]
        public int registrationCountPage { get; set; }
        [DataMember]
        public int pageCurrent { get; set; }
        [DataMember]
        public int pageTotal { get; set; }
    }

    [DataContract(Name = "RegistrationRecord", Namespace = "")]
    [Serializable]
    public class RegistrationRecordModel_Version2
    {
        [DataMember]
        public int teamNumber { get; set; }

        /// <summary>
        /// Written as Events, with each event held as a plain string.
        /// </summary>
        [DataMember(Name="Events")]
        public List<string> events { get; set; }
    }

    [DataContract(Name = "ScheduledMatch", Namespace = "")]
    [Serializable]
    public class ScheduledMatchModel_Version2
    {
        [DataMember]
        public string description { get; set; }

        /// <summary>
        /// field is new relative to ScheduledMatchModel_Version1 and sorts between description and
        /// matchNumber in the output.
        /// </summary>
        [DataMember]
        public string field { get; set; }

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public DateTime? startTime { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        [DataMember(Order = 99)]
        public List<ScheduledMatchTeamModel_Version2> Teams { get; set; }

        /// <summary>
        /// As on MatchResultModel_Version2, this member is excluded from serialization and only
        /// carries a value set in code.
        /// </summary>
        [IgnoreDataMember]
        public DateTime? modifiedOn { get; set; }
    }

    [DataContract(Name = "Team", Namespace = "")]
    [Serializable]
    public class ScheduledMatchTeamModel_Version2
    {
        [DataMember]
        public int? teamNumber { get; set; }

        [DataMember]
        public string station { get; set; }

        [DataMember]
        public bool surrogate { get; set; }
    }

    [DataContract(Name = "EventSchedule", Namespace = "")]
    [Serializable]
    [KnownType(typeof(EventScheduleModel_Version2))]
    public class EventScheduleModel_Version2
    {
        [DataMember(Name = "Schedule")]
        public List<ScheduledMatchModel_Version2> schedule { get; set; }
    }

    /// <summary>
    /// This subclass follows the same pattern as MatchResultModel_Version2_Full: it adds VideoUrl
    /// only for the Full variant and has a DataContract of its own.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class ScheduleHybridModel_Version2_Full : ScheduleHybridModel_Version2 {
           /// <summary>
           /// Only instances of this subclass write VideoUrl, because the base HybridSchedule
           /// contract has no such member.
           /// </summary>
           [DataMember]
            public string VideoUrl { get; set; }
    }

    /// <summary>
    /// Adds actualStartTime and postResultTime to the v1 hybrid row. The scores stay int?, so a row
    /// without results still serializes null scores rather than zeros.
    /// </summary>
    [DataContract(Name = "HybridSchedule", Namespace = "")]
    [Serializable]
    public class ScheduleHybridModel_Version2
    {
        [DataMember]
        public string description { get; set;}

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

        [DataMember(Order = 99)]
        public List<ScheduleHybridModelTeam_Version2> Teams { get; set; }
    }

    [DataContract(Name = "Team", Namespace = "")]
    [Serializable]
    public class ScheduleHybridModelTeam_Version2
    {
        [DataMember]
        public int? teamNumber { get; set; }

        [DataMember]
        public string station { get; set; }

        [DataMember]
        public bool surrogate { get; set; }

        [DataMember]
        public bool? dq { get; set; }
    }

    [DataContract(Name = "EventHybridSchedule", Namespace = "")]
    [Serializable]
    [KnownType(typeof(EventScheduleHybridModel_Version2))]
    public class EventScheduleHybridModel_Version2
    {
        [DataMember(Name = "Schedule")]
        public List<ScheduleHybridModel_Version2> schedule { get; set; }
    }

    [DataContract(Name = "Event", Namespace = "")]
    [Serializable]
    [KnownType(typeof(SeasonEventModel_Version2))]
    public class SeasonEventModel_Version2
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
        public string address { get; set; }

        [DataMember]
        public string city { get; set; }

        [DataMember]
        public string stateprov { get; set; }

        [DataMember]
        public string country { get; set; }

        [DataMember]
        public string website { get; set; }

        /// <summary>
        /// A list, so an event can carry several webcast entries. A null list is written as an
        /// explicit null rather than an empty element.
        /// </summary>
        [DataMember]
        public List<string> webcasts { get; set; }

        /// <summary>
        /// timezone is kept as a string. dateStart and dateEnd below remain plain DateTime values,
        /// and nothing here applies timezone to them.
        /// </summary>
        [DataMember]
        public string timezone { get; set; }

        [DataMember]
        public DateTime dateStart { get; set; }

        [DataMember]
        public DateTime dateEnd { get; set; }
    }

    [DataContract(Name = "SeasonSummary", Namespace = "")]
    [Serializable]
    [KnownType(typeof(SeasonSummaryModel_Version2))]
    public class SeasonSummaryModel_Version2
    {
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

        /// <summary>
        /// Order 99 places the championship list after the scalar members. The list replaces v1's
        /// single selvibexChampionship date, which allows more than one championship per season.
        /// </summary>
        [DataMember (Order=99)]
        public List<SeasonSummaryModelChampionship> SELVIBEXChampionships { get; set; }
    }

    [DataContract(Name = "SELVIBEXChampionship", Namespace = "")]
    [Serializable]
    public class SeasonSummaryModelChampionship
    {
        [DataMember]
        public string name { get; set; }

        /// <summary>
        /// startDate is nullable, so a championship can be listed with a name and location but no
        /// date.
        /// </summary>
        [DataMember]
        public DateTime? startDate { get; set; }

        [DataMember]
        public string location { get; set; }
    }
}
