using RALVIDOR.GameSpecific.S2019.Enums;
using System;
using System.Collections.Generic;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// Avatar submission and review data for a team.
    /// </summary>
    public class TeamAvatar
    {
        /// <summary>
        /// Gets or sets AccessCode
        /// </summary>
        public string AccessCode { get; set; }
        /// <summary>
        /// Gets or sets the number of reviews allowed
        /// </summary>
        public int NumberOfReviewsAllowed { get; set; } = 2;
        /// <summary>
        /// Gets or sets RotatingToken
        /// </summary>
        public Guid RotatingToken { get; set; }
        /// <summary>
        /// Gets or sets Reviews
        /// </summary>
        public List<AvatarReview> Reviews { get; set; } = new List<AvatarReview>();
    }
    /// <summary>
    /// Supporting objects for the review process
    /// </summary>
    public class AvatarReview
    {
        /// <summary>
        /// Gets or sets AttemptNumber
        /// </summary>
        public int AttemptNumber { get; set; }
        /// <summary>
        /// Gets or sets Image
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// Gets or sets ReviewState
        /// </summary>
        public AvatarReviewType ReviewState { get; set; }
        /// <summary>
        /// Gets or sets Comments
        /// </summary>
        public string Comments { get; set; }
        /// <summary>
        /// Gets or sets Submitted
        /// </summary>
        public DateTime? Submitted { get; set; }
        /// <summary>
        /// Gets or sets SubmittedBy
        /// </summary>
        public string SubmittedBy { get; set; }
        /// <summary>
        /// Gets or sets Reviewed
        /// </summary>
        public DateTime? Reviewed { get; set; }
        /// <summary>
        /// Gets or sets ReviewedBy
        /// </summary>
        public string ReviewedBy { get; set; }
    }
}
