/*
 * Records one avatar submission and its review: attempt number, image, review state, comments, and
 * who submitted and reviewed it, and when. Both timestamps are nullable, so either can stay unset.
 */
using System;

using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018
{
	public class AvatarReview
    {
        public int AttemptNumber { get; set; }

        public string Image { get; set; }

        public AvatarReviewType ReviewState { get; set; }

        public string Comments { get; set; }

        public DateTime? Submitted { get; set; }

        public string SubmittedBy { get; set; }

        public DateTime? Reviewed { get; set; }

        public string ReviewedBy { get; set; }
    }
}
