/*
 * Reports a level's status. NoCurrentlySelectedEvent is 0, so an unset value reads as that.
 */
namespace RALVIDOR.Base.Enums
{
    public enum LevelStatus
    {
        NoCurrentlySelectedEvent,
        NotScheduled,
        NotStarted,
        InProgress,
        Completed
    }
}
