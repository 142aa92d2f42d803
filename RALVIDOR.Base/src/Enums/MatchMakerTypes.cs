/*
 * Picks a match-maker variant, with implicit values 0 to 5. MatchMakerLegacy is the default.
 */
namespace RALVIDOR.Base.Enums
{
    public enum MatchMakerTypes
    {
        MatchMakerLegacy,
        MatchMaker_122,
        MatchMaker_122_BalancedStation,
        MatchMaker_133,
        MatchMaker_133_BalancedStation,
        MatchMaker_14
    }
}
