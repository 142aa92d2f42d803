/*
 * Note categories numbered 1 to 4, so the default 0 matches none.
 */
namespace RALVIDOR.Base.Enums
{
    public enum EventNoteTypes
    {
        FTAEvent = 1,
        FTAMatch = 2,
        FTATeamIssue = 3,
        FTAAppUsageData = 4
    }
}
