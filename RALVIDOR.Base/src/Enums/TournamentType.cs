/*
 * Tournament kinds with fixed numbers that do not follow member order: 9 and 10 come after 3, and
 * 4 to 8 follow them, so the values carry the meaning.
 */
namespace RALVIDOR.Base.Enums
{
    public enum TournamentType
    {
        None = 0,
        Regional = 1,
        DistrictEvent = 2,
        DistrictChampionship = 3,
        DistrictChampionshipWithLevels = 9,
        DistrictChampionshipDivision = 10,
        ChampionshipSubdivision = 4,
        ChampionshipDivision = 5,
        Championship = 6,
        OffSeason = 7,
        OffSeasonWithAzureSync = 8
    }
}
