/*
 * Returns team issues: a TeamIssues root with the issue list and a separately set noteCount, each
 * entry serialized as Note with the match-note fields plus issueType and resolutionStatus, add and
 * update times, authors, a deletion flag and recordVersion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(TeamIssuesModel))]
    [DataContract(Namespace = "", Name = "TeamIssues")]
    public class TeamIssuesModel
    {
        [DataMember]
        public List<TeamIssueModel> TeamIssues { get; set; }

        [DataMember]
        public int noteCount { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "", Name = "Note")]
    public class TeamIssueModel
    {
        [DataMember]
        public string note { get; set; }

        [DataMember]
        public Guid noteId { get; set; }

        [DataMember]
        public string tournamentLevel { get; set; }

        [DataMember]
        public int matchNumber { get; set; }

        [DataMember]
        public int playNumber { get; set; }

        /// <summary>
        /// Unlike the create model and MatchNoteModel, teamNumber is a non-nullable int here, so an
        /// entry without a team number reads back as 0.
        /// </summary>
        [DataMember]
        public int teamNumber { get; set; }

        [DataMember]
        public string issueType { get; set; }

        [DataMember]
        public string resolutionStatus { get; set; }

        [DataMember]
        public DateTime? timeAdded { get; set; }

        [DataMember]
        public DateTime? timeUpdated { get; set; }

        [DataMember]
        public bool isDeleted { get; set; }

        [DataMember]
        public string whoAdded { get; set; }

        [DataMember]
        public string whoUpdated { get; set; }

        [DataMember]
        public UInt64 recordVersion { get; set; }      
    }
}
