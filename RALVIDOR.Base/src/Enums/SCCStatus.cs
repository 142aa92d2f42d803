/*
 * Gives SCC readiness as Ready (1) or NotReady (2). Zero matches neither member.
 */
namespace RALVIDOR.Base.Enums
{
    public enum SCCStatus
    {
        Ready = 1,
        NotReady = 2
    }
}
