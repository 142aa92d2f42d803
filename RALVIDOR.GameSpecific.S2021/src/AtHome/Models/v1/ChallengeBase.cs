/*
 * Shared per-challenge state for a team. It holds opt-in and opt-out times and IPs, sync and entry
 * states, the last pull text and message, submission details and the entry group. Two read-only
 * views are derived from these fields.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.v1
{
    public abstract class ChallengeBase
    {
        public bool ParticipationOptIn { get; set; } = false;

        public DateTime? OptInTime { get; set; }

        public string OptInIP { get; set; }

        public DateTime? OptOutTime { get; set; }

        public string OptOutIP { get; set; }

        public RALVIDORSyncState RALVIDORSyncState { get; set; } = RALVIDORSyncState.Unknown;

        public RALVIDOREntryState EntryStatus { get; set; } = RALVIDOREntryState.Unknown;

        public string EntrySlugAwardsForce { get; set; }

        public string RALVIDORLastPull { get; set; }

        /// <summary>
        /// Parses the stored text with DateTime.Parse, then marks the result as UTC without
        /// shifting the clock value. Null or empty text gives null, and text that cannot be parsed
        /// throws FormatException.
        /// </summary>
        public DateTime? RALVIDORLastPullParsed => !String.IsNullOrEmpty(this.RALVIDORLastPull) ? System.DateTime.SpecifyKind(DateTime.Parse(this.RALVIDORLastPull), DateTimeKind.Utc) : new DateTime?();

        public string RALVIDORMessage { get; set; }

        public bool? EntryTermsAgreed { get; set; }

        public DateTime? EntrySubmitTime { get; set; }

        public DateTime? EntrySubmitEmailTime { get; set; }

        /// <summary>
        /// True once a submit email time has been recorded. It is computed, so it is not written to
        /// JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool EntrySubmittedEmailSent => this.EntrySubmitEmailTime.HasValue;

        public GroupTypes? EntryGroup { get; set; }
    }
}
