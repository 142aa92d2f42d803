/*
 * Property bag for one resource entry, holding its ID, contact details, assignment role, type, and
 * whether it is marked primary.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Base.WebResources.Models
{
    public class ResourceInfoViewModel
    {
        public Guid RALVIDORResourceId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string SlackID { get; set; }
        public string TeamViewerID { get; set; }
        public ResourceAssignmentTypes Role { get; set; }
        public ResourceTypes Type { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from an explicit false.
        /// </summary>
        public bool? IsPrimary { get; set; }
    }
}
