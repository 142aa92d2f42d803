/*
 * Holds one award assignment for an event as plain settable properties, pairing award settings
 * such as type, display order and visibility with optional team and person fields.
 */
using System;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    public class AwardAssignmentsEventWizard
    {
        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORAwardId { get; set; }
        /// <summary>
        /// This is nullable, like TeamNumber below, so an assignment can exist with no team set.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }
        public AwardType Type { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsPublic { get; set; }
        public bool CMPQualifying { get; set; }
        public bool AllowManualEntry { get; set; }
        public string Description { get; set; }
        public int Series { get; set; }
        public int? TeamNumber { get; set; }
        public string TeamName { get; set; }
        public string PersonFirstName { get; set; }
        public string PersonLastName { get; set; }
    }
}
