/*
 * Property bag for one award given at an event, naming the award, the winning team or person, and
 * whether it is a division or qualifying award.
 */
namespace RALVIDOR.Base.WebResources.Models
{
    public class AwardAssignmentWebModel
    {
        public string name { get; set; }
        public int itAwardId { get; set; }

        /// <summary>
        /// Nullable, so an award without a team keeps null here instead of 0.
        /// </summary>
        public int? teamNumber { get; set; }
        public string schoolName { get; set; }
        public string shortTeamName { get; set; }
        public string fullTeamName { get; set; }

        public string person { get; set; }
        public bool isDivisionAward { get; set; }
        public bool isCmpQualAward { get; set; }
    }
}
