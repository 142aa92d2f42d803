/*
 * Describes per-team connection status for serialized exchange: the ConnectionStatusInfo root
 * holds a TeamStatuses list of Team entries, each giving a team number, whether a WPA key exists
 * and a free-text key status.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Base.ApiResources.FTAModels
{
    [Serializable]
    [KnownType(typeof(ConnectionStatusInfoModel))]
    [DataContract(Namespace = "", Name = "ConnectionStatusInfo")]
    public class ConnectionStatusInfoModel
    {
        [DataMember(Name = "TeamStatuses")]
        public List<ConnectionStatusInfoTeamModel> teamStatuses { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "", Name = "Team")]
    public class ConnectionStatusInfoTeamModel
    {
        [DataMember]
        public int teamNumber { get; set; }
        [DataMember]
        public bool WPAKeyExists { get; set; }
        [DataMember]
        public string WPAKeyStatus { get; set; }        
    }  
}
