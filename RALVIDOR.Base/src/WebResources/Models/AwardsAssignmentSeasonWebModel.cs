/*
 * Property bag for one award row within a season listing, combining the event, its week, the award
 * and the team or person who won it.
 */
namespace RALVIDOR.Base.WebResources.Models
{
    public class AwardsAssignmentSeasonWebModel
    {
        public string EventName { get; set; }
        public string TournamentCode { get; set; }

        public int WeekNumber { get; set; }

        public string AwardName { get; set; }
        /// <summary>
        /// Nullable, like TeamNumber below, so rows that lack an ID or a team keep null.
        /// </summary>
        public int? ITAwardId { get; set; }
        public bool IsCmpQualAward { get; set; }

        public int? TeamNumber { get; set; }
        public string TeamName { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
