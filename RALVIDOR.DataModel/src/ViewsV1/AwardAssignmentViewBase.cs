/*
 * Shared columns of the award assignment views, read as one flattened row: award fields, the
 * assignment's event, series and names, team fields and the script. Derived view types add their
 * status flags.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class AwardAssignmentViewBase
    {
        public Guid RALVIDORAwardId { get; set; }
        public TournamentType TournamentType { get; set; }
        public AwardType AwardType { get; set; }
        public AwardCultureType? CultureType { get; set; }
        public AwardDayType Day { get; set; }
        public string AwardName { get; set; }
        public string Description { get; set; }
        public int DefaultQuantity { get; set; }
        public bool CMPQualifying { get; set; }
        public bool AllowManualEntry { get; set; }
        public int? DisplayOrderUi { get; set; }
        public int? DisplayOrderOnline { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public int Series { get; set; }
        /// <summary>
        /// The team id and TeamNumber and RookieYear are nullable, so a row with no team
        /// materializes with those left null; the team strings can be null as well.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int? TeamNumber { get; set; }
        public int? RookieYear { get; set; }
        public string TeamNameShort { get; set; }
        public string TeamNameLong { get; set; }
        public string TeamLocation { get; set; }
        /// <summary>
        /// Script sits here in the view, where the table rows keep it on the assignment base.
        /// </summary>
        public string Script { get; set; }
    }
}
