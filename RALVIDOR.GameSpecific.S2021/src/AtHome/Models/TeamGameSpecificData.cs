/*
 * Versioned envelope for a team's competition data. The v1 constructor sets Version to 1 and
 * stores the v1 object as a byte array in Data. Data_Get turns those bytes back into v1 data.
 */
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.GameSpecific.S2021.AtHome.Models.v1;
using Newtonsoft.Json;
using System;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models
{
    public class TeamGameSpecificData
    {
        public TeamGameSpecificData()
        {

        }

        public TeamGameSpecificData(TeamCompetitionData_v1 generic)
        {
            this.Version = 1;
            this.Data = SerializationHelper.ToByteArray(generic);
        }

        public int Version { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// Casts Data to byte[], so a Data value of any other type throws InvalidCastException
        /// here. It is computed on each read and left out of JSON, so only Version and Data are
        /// written.
        /// </summary>
        [JsonIgnore]
        public TeamCompetitionData_v1 Data_Get { get { return SerializationHelper.FromByteArray<TeamCompetitionData_v1>((byte[])Data); } }
    }
}
