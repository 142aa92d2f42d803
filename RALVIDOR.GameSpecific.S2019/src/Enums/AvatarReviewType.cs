/*
 * Avatar review states; Unknown is -1 and PendingReview is 0.
 */
namespace RALVIDOR.GameSpecific.S2019.Enums
{
    public enum AvatarReviewType : sbyte
    {
        Unknown = -1,
        PendingReview,
        Rejected,
        Approved,
        TeamDeleted,
        FIRSTDeleted
    }
}
