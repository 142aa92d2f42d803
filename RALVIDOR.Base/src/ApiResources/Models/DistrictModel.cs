/*
 * Holds district ranking data. TeamDistrictRankingModel is one team's serialized row: a rank, a
 * total, up to two events plus a district championship with their points, and two qualification
 * flags. TeamDistrictRankingDetailModel extends that row with properties that carry no DataMember
 * attribute: season, event ids and names, a per-category point split for each event, eight
 * tie-sort values and notes. DistrictRankingsModel wraps a page of rows with counts and page
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "TeamDistrictRanking")]
    [Serializable]
    public class TeamDistrictRankingModel
    {
        [DataMember] public string districtCode { get; set; }
        [DataMember] public int teamNumber { get; set; }
        [DataMember] public int rank { get; set; }
        [DataMember] public int totalPoints { get; set; }
        [DataMember] public string event1Code { get; set; }
        /// <summary>
        /// The points for each event are nullable, so a row can leave an event's points unset while
        /// its code is set or empty.
        /// </summary>
        [DataMember] public int? event1Points { get; set; }
        [DataMember] public string event2Code { get; set; }
        [DataMember] public int? event2Points { get; set; }
        [DataMember] public string districtCmpCode { get; set; }
        [DataMember] public int? districtCmpPoints { get; set; }
        [DataMember] public int teamAgePoints { get; set; }
        [DataMember] public int adjustmentPoints { get; set; }
        [DataMember] public bool qualifiedDistrictCmp { get; set; }
        [DataMember] public bool qualifiedFirstCmp { get; set; }
    }

    /// <summary>
    /// No property declared here has a DataMember attribute, unlike the base row's fields.
    /// </summary>
    public class TeamDistrictRankingDetailModel : TeamDistrictRankingModel
    {
        public int season { get; set; }
        public int teamsInDistrict { get; set; }
        public Guid? RALVIDOREventId1 { get; set; }
        public string Event1Name { get; set; }
        public Guid? RALVIDOREventId2 { get; set; }
        public string Event2Name { get; set; }
        public Guid? RALVIDOREventIdDCMP { get; set; }
        public string EventDcmpName { get; set; }
        public bool PlayedOnParentDcmp { get; set; }
        /// <summary>
        /// Each event contributes qualification, alliance, playoff and award points, and the same
        /// four categories repeat for the second event and the district championship.
        /// </summary>
        public int event1QualPoints { get; set; }
        public int event1AlliancePoints { get; set; }
        public int event1PlayoffPoints { get; set; }
        public int event1AwardPoints { get; set; }
        public int event2QualPoints { get; set; }
        public int event2AlliancePoints { get; set; }
        public int event2PlayoffPoints { get; set; }
        public int event2AwardPoints { get; set; }
        public int districtCmpQualPoints { get; set; }
        public int districtCmpAlliancePoints { get; set; }
        public int districtCmpPlayoffPoints { get; set; }
        public int districtCmpAwardPoints { get; set; }
        /// <summary>
        /// The eight tie-sort values are plain integers, and nothing in this class sets how they
        /// are ordered or compared.
        /// </summary>
        public int tieSort1 { get; set; }
        public int tieSort2 { get; set; }
        public int tieSort3 { get; set; }
        public int tieSort4 { get; set; }
        public int tieSort5 { get; set; }
        public int tieSort6 { get; set; }
        public int tieSort7 { get; set; }
        public int tieSort8 { get; set; }
        public string notesComments { get; set; }
    }

    [DataContract(Namespace = "", Name = "DistrictRankings")]
    [KnownType(typeof(DistrictRankingsModel))]
    [Serializable]
    public class DistrictRankingsModel
    {
        /// <summary>
        /// The list holds the base row type, so items are serialized by the base contract's
        /// members.
        /// </summary>
        [DataMember]
        public List<TeamDistrictRankingModel> DistrictRanks { get; set; }
        /// <summary>
        /// rankingCountTotal and rankingCountPage hold the overall and current-page counts, next to
        /// the current page and page total.
        /// </summary>
        [DataMember]
        public int rankingCountTotal { get; set; }
        [DataMember]
        public int rankingCountPage { get; set; }
        [DataMember]
        public int pageCurrent { get; set; }
        [DataMember]
        public int pageTotal { get; set; }
    }
}
