/*
 * Lists the kinds of prompt box: HQRestricted (0), FTARestricted (1) and EventPIN (2).
 */
namespace RALVIDOR.Base.Enums
{
    public enum PromptBoxTypes
    {
        HQRestricted,
        FTARestricted,
        EventPIN
    }
}
