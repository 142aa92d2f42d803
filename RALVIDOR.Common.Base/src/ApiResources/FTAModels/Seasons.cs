/*
 * Holds season-level listings as data contracts: paged team listings, district and award listings,
 * and the event and team records they contain. Each record is a flat set of strings, numbers and
 * dates, and elements use the Name arguments with Namespace "", so names such as Team and Event
 * appear without an XML namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    #region Teams

    [Serializable]
    [KnownType(typeof(SeasonTeamListingsModel))]
    [DataContract(Name = "TeamListings", Namespace = "")]
    public class SeasonTeamListingsModel
    {
        /// <summary>
        /// The four counts are serialized next to the list and are not derived from it in this
        /// class, so they must be set together with teams.
        /// </summary>
        [DataMember]
        public List<SeasonTeamModel> teams { get; set; }

        [DataMember]
        public int teamCountTotal { get; set; }

        [DataMember]
        public int teamCountPage { get; set; }

        [DataMember]
        public int pageCurrent { get; set; }

        [DataMember]
        public int pageTotal { get; set; }
    }

    [Serializable]
    [KnownType(typeof(SeasonDistrictListingsModel))]
    [DataContract(Name = "DistrictListings", Namespace = "")]
    public class SeasonDistrictListingsModel
    {
        [DataMember]
        public List<SeasonDistrictModel> districts { get; set; }

        /// <summary>
        /// districtCount is a separate member, so this class does not keep it in step with
        /// districts.
        /// </summary>
        [DataMember]
        public int districtCount { get; set; }
    }

    [Serializable]
    [KnownType(typeof(SeasonAwardListingsModel))]
    [DataContract(Name = "AwardListings", Namespace = "")]
    public class SeasonAwardListingsModel
    {
        /// <summary>
        /// The award listing carries no count, only the list.
        /// </summary>
        [DataMember]
        public List<SeasonAwardsModel> awards { get; set; }
    }

    /// <summary>
    /// Each district entry serializes under the contract name Districts, with its code and name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Districts", Namespace = "")]
    public class SeasonDistrictModel
    {
        [DataMember]
        public string code { get; set; }

        [DataMember]
        public string name { get; set; }
    }

    [Serializable]
    [DataContract(Name = "Award", Namespace = "")]
    public class SeasonAwardsModel
    {
        [DataMember]
        public int awardId { get; set; }

        [DataMember]
        public string eventType { get; set; }

        [DataMember]
        public string description { get; set; }

        [DataMember]
        public bool forPerson { get; set; }
    }
    #endregion

    #region Events

    [Serializable]
    [KnownType(typeof(SeasonEventModel))]
    [DataContract(Name = "Event", Namespace = "")]
    public class SeasonEventModel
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
        /// A reference-type list, so it stays null if the input omits it.
        /// </summary>
        [DataMember]
        public List<string> webcasts { get; set; }

        [DataMember]
        public string timezone { get; set; }

        /// <summary>
        /// dateStart and dateEnd are non-nullable, so an omitted date leaves default(DateTime), the
        /// year 1 minimum, instead of null.
        /// </summary>
        [DataMember]
        public DateTime dateStart { get; set; }

        [DataMember]
        public DateTime dateEnd { get; set; }

    }
    #endregion

    #region Teams

    /// <summary>
    /// Serializes under the contract name Team, the same name used by the team entries of the match
    /// and schedule models.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SeasonTeamModel))]
    [DataContract(Name = "Team", Namespace = "")]
    public class SeasonTeamModel
    {
        [DataMember]
        public int teamNumber { get; set; }

        [DataMember]
        public string nameFull { get; set; }

        [DataMember]
        public string nameShort { get; set; }

        [DataMember]
        public string schoolName { get; set; }

        [DataMember]
        public string city { get; set; }

        [DataMember]
        public string stateProv { get; set; }

        [DataMember]
        public string country { get; set; }

        [DataMember]
        public string website { get; set; }

        /// <summary>
        /// rookieYear is nullable, unlike teamNumber, so a team without a recorded year carries
        /// null.
        /// </summary>
        [DataMember]
        public int? rookieYear { get; set; }

        [DataMember]
        public string robotName { get; set; }

        [DataMember]
        public string districtCode { get; set; }

        [DataMember]
        public string homeCMP { get; set; }
    }

    #endregion

}
