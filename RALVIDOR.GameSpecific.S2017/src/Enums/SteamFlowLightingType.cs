/*
 * Steam flow speed from Stopped through Fast, with Disabled as a separate last state.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum SteamFlowLightingType
    {
        Stopped,
        Slow,
        Medium,
        Fast,
        Disabled
    }
}
