/*
 * Carries one award's id, name, type, optional culture type and public flag for district ranking
 * assignment.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.Models
{
    public class DistrictRankingAwardAssignmentModel
    {
        public Guid RALVIDORAwardId { get; set; }
        public string AwardName { get; set; }
        public AwardType AwardType { get; set; }
        public AwardCultureType? CultureType { get; set; }
        public bool IsPublic { get; set; }
    }
}
