/*
 * Filters the team list to all teams (0) or only the competing ones (1).
 */
namespace RALVIDOR.Base.Enums
{
    public enum TeamSelectionShowTeamsType
    {
        All,
        Competing
    }
}
