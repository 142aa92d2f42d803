/*
 * Holds a sync outcome. Fail is 0, so an unset value reads as Fail, and Disabled sits apart at -1.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AzureSyncResultType
    {
        Disabled = -1,
        Fail = 0,
        Success = 1
    }
}
