namespace RALVIDOR.Common.Base.Enums
{
    public enum TournamentType
    {
        /// <summary>
        /// Numbers differ from ITTournamentType (Regional is 1 here and 7 there), so never cast
        /// between the two.
        /// </summary>
        None = 0,
        Regional = 1,
        DistrictEvent = 2,
        DistrictChampionship = 3,
        /// <summary>
        /// Values 9 and 10 are listed between 3 and 4, so the numbers don't follow declaration
        /// order.
        /// </summary>
        DistrictChampionshipWithLevels = 9,
        DistrictChampionshipDivision = 10,
        ChampionshipSubdivision = 4,
        ChampionshipDivision = 5,
        Championship = 6,
        OffSeason = 7,
        OffSeasonWithAzureSync = 8,
        Remote = 11,

        DistrictParent = 12,
        RegionalParent = 13,
        Zone = 14,
        PracticeDay = 15,
        FTCInDistrictNonchampionship2Team = 16,
        FTCInDistrictChampionship2Team = 17,
        FTCInSeriesFinals2FieldAlliance = 18,
        FTCInSeriesFinals3FieldAlliance = 19
    }
}
