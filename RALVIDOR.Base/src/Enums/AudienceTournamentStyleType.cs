/*
 * Lists the tournament styles with implicit values 0 to 3, so None is the default value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AudienceTournamentStyleType
    {
        None,
        Standard,
        Championship,
        Custom
    }
}
