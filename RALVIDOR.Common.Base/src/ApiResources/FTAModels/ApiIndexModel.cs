/*
 * Data-contract models returned by the API: an index describing the running service and its season
 * range, and a bypass-status result listing team entries. Namespace "" keeps the serialized
 * elements free of an XML namespace. Members without an explicit Name are written under their
 * camel-case property names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    #region Metadata classes
    [DataContract(Name = "ApiIndex", Namespace = "")]
    [KnownType(typeof(ApiIndexModel))]
    [Serializable]
    public class ApiIndexModel
    {
        #region Service Info
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string apiVersion { get; set; }
        [DataMember]
        public string serviceMainifestName { get; set; }
        [DataMember]
        public string serviceMainifestVersion { get; set; }
        [DataMember]
        public string codePackageName { get; set; }
        [DataMember]
        public string codePackageVersion { get; set; }
        [DataMember]
        public string status { get; set; }
        #endregion

        #region Season Info
        [DataMember]
        public int currentSeason { get; set; }
        [DataMember]
        public int maxSeason { get; set; }
        #endregion
    }

    #region Bypass Models
    /// <summary>
    /// Serialized as BypassedTeam; tournamentLevel is a plain string here, not the TournamentLevel
    /// enum.
    /// </summary>
    [DataContract(Name = "BypassedTeam", Namespace = "")]
    [Serializable]
    public class BypassStatusInfoTeamModel
    {
        #region Model members
        [DataMember()]
        public int teamNumber { get; set; }
        [DataMember()]
        public int matchNumber { get; set; }
        [DataMember()]
        public string tournamentLevel { get; set; }
        #endregion
    }

    /// <summary>
    /// The model output of the FTA Bypass Status API call
    /// </summary>
    [DataContract(Name = "BypassStatusInfo", Namespace = "")]
    [KnownType(typeof(BypassStatusInfoModel))]
    [Serializable]
    public class BypassStatusInfoModel
    {
        #region Model members
        /// <summary>
        /// Written as TeamBypasses, so the wire name differs in case from the property name.
        /// </summary>
        [DataMember(Name = "TeamBypasses")]
        public List<BypassStatusInfoTeamModel> teamBypasses { get; set; }
        #endregion
    }
    #endregion
    #endregion
}
