/*
 * Read-only row, mapped by ParticipantViewMap, that pairs a team's details with optional event,
 * district, key, card and alliance fields. It has no key and is only queried, never saved. Column
 * names must match the view's columns for EF Core to fill them.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.DataModel.ViewsV1
{
    public class ParticipantView
    {
        /// <summary>
        /// Event, district and participation columns are nullable. RALVIDORTeamId and TeamNumber are
        /// required, so a null in either fails materialization.
        /// </summary>
        public Guid? RALVIDOREventId { get; set; }
        public Guid RALVIDORTeamId { get; set; }
        public Guid? RALVIDORDistrictId { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// WPAKey is a string and its status a nullable enum; either can be null on its own.
        /// </summary>
        public string WPAKey { get; set; }
        public WPAKeyStatusType? WPAKeyStatus { get; set; }
        public CardStatusType? CardCarryQualification { get; set; }
        public bool? ParticipantWasAddedFromUI { get; set; }
        public int? AllianceNumber { get; set; }
        /// <summary>
        /// AllianceNumber and AllianceParticipantType are each nullable and null when the row
        /// carries no alliance values.
        /// </summary>
        public AllianceParticipantType? AllianceParticipantType { get; set; }
        public int TeamNumber { get; set; }
        public string TeamNameLong { get; set; }
        public string TeamNameShort { get; set; }
        public string RobotName { get; set; }
        public string City { get; set; }
        public string StateProv { get; set; }
        public string Country { get; set; }
        public int? RookieYear { get; set; }
        /// <summary>
        /// Unlike ParticipantWasAddedFromUI this bool is required, so a null from the view here
        /// also fails materialization.
        /// </summary>
        public bool TeamWasAddedFromUI { get; set; }
        public string SchoolName { get; set; }
    }
}
