/*
 * Tracks a team's avatar submission through an access code, a rotating token, an allowed review
 * count that defaults to 2, and its list of review attempts.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Common.Contract.Models
{
    public class TeamAvatar
    {
        public string AccessCode { get; set; }
        public Guid RotatingToken { get; set; }
        public int NumberOfReviewsAllowed { get; set; } = 2;
        /// <summary>
        /// Reviews starts as an empty list, so attempts can be appended without a null check.
        /// </summary>
        public List<AvatarReview> Reviews { get; set; } = new List<AvatarReview>();
    }

    public class AvatarReview
    {
        public int AttemptNumber { get; set; }
        public string Image { get; set; }
        public AvatarReviewType ReviewState { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Submitted and Reviewed are nullable, so an attempt can exist before it has been
        /// submitted or reviewed.
        /// </summary>
        public DateTime? Submitted { get; set; }
        public string SubmittedBy { get; set; }
        public DateTime? Reviewed { get; set; }
        public string ReviewedBy { get; set; }
    }
}
