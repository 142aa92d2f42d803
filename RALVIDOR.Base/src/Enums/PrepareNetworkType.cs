/*
 * Chooses how the network is prepared. Initial (0) is the default, followed by Reset and
 * ResetWithTeamChanges.
 */
namespace RALVIDOR.Base.Enums
{
    public enum PrepareNetworkType
    {
        Initial,
        Reset,
        ResetWithTeamChanges
    }
}
