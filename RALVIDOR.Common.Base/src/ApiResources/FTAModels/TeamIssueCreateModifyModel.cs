/*
 * Request body for creating or changing a team issue: the match-note fields plus string issueType
 * and resolutionStatus, with playNumber and teamNumber nullable so either may be left out.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(TeamIssueCreateModifyModel))]
    public class TeamIssueCreateModifyModel
    {
        [DataMember]
        public string noteText { get; set; }

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }
        
        [DataMember]
        public int? playNumber { get; set; }

        [DataMember]
        public int? teamNumber { get; set; }

        [DataMember]
        public string issueType { get; set; }

        [DataMember]
        public string resolutionStatus { get; set; }
    }
}
