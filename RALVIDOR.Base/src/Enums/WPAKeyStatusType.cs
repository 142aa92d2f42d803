/*
 * Key test states from 0, NotTested, which is the default, to 2, UsedInMatch.
 */
namespace RALVIDOR.Base.Enums
{
    public enum WPAKeyStatusType
    {
        NotTested = 0,
        UsedInConnectionTest = 1,
        UsedInMatch = 2
    }
}
