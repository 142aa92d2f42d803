/*
 * Review states for a team avatar, kept in a signed byte so that Unknown can be -1.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum AvatarReviewType : SByte
    {
        Unknown = -1,
        PendingReview = 0,
        Rejected = 1,
        Approved = 2,
        TeamDeleted = 3,
        FIRSTDeleted = 4
    }
}
