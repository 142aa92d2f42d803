/*
 * Report row for one award, with its display data, script text and assigned team or person. Two
 * values are computed from the others rather than stored.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class AwardViewModel
    {
        public Guid RALVIDORAwardId { get; set; }
        public AwardDayType Day { get; set; }
        public AwardCultureType? CultureType { get; set; }
        public Guid? RALVIDORTeamId { get; set; }
        public int Series { get; set; }
        public bool OnePlusUnassigned { get; set; }
        public int AwardNumber { get; set; }
        public int DisplayOrder { get; set; }
        public int DisplayOrderUi { get; set; }
        public string AwardName { get; set; }
        public string Description { get; set; }
        public string CustomInstructions { get; set; }
        public string Script { get; set; }
        public int? TeamNumber { get; set; }
        public int? RookieYear { get; set; }
        /// <summary>
        /// Null when RookieYear is null; otherwise the current UTC year minus RookieYear plus one,
        /// so a rookie year equal to this year gives 1 and the year before gives 2.
        /// </summary>
        public int? YearsCompetingApprox => RookieYear == null ? null : DateTime.UtcNow.Year - RookieYear + 1;
        public string TeamNameLong { get; set; }
        public string TeamNameShort { get; set; }
        public string TeamLocation { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// True once a team id is set or either name is non-empty, so an award given to a person by
        /// FirstName alone counts as assigned.
        /// </summary>
        public bool AwardAssigned => RALVIDORTeamId.HasValue || !string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName);
        public int Random { get; set; }
    }
}
