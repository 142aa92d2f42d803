/*
 * Holds a team's avatar state: an access code, a rotating token, and the list of review attempts,
 * with NumberOfReviewsAllowed defaulting to 2.
 */
using System;
using System.Collections.Generic;

namespace RALVIDOR.GameSpecific.S2018
{
	public class TeamAvatar
	{
        public int NumberOfReviewsAllowed { get; set; } = 2;

        public string AccessCode { get; set; }

        public Guid RotatingToken { get; set; }

        /// <summary>
        /// The list starts empty, so callers can add reviews without a null check.
        /// </summary>
        public List<AvatarReview> Reviews { get; set; } = new List<AvatarReview>();
	}
}
