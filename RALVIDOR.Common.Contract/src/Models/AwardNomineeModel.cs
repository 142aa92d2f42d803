/*
 * Names a nominee for an award, by team id and number and by first and last name, plus a winner
 * flag.
 */
using System;

namespace RALVIDOR.Common.Contract.Models
{
    public class AwardNomineeModel
    {
        public Guid RALVIDORTeamId { get; set; }
        public int TeamNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// An unsigned number, unlike the Guid ids used for teams here.
        /// </summary>
        public uint ItAwardId { get; set; }
        public bool Winner { get; set; }
    }
}
