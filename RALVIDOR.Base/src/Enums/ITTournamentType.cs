/*
 * Tournament kinds with fixed, non-sequential numbers; None is 0, and the other values do not
 * follow member order.
 */
namespace RALVIDOR.Base.Enums
{
    public enum ITTournamentType
    {
        None = 0,
        Regional = 7,
        QualifyingEvent = 75,
        QualifyingChampionship = 77,
        Championship = 5
    }
}
