namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// The tiebreak level that decided a tied playoff match (DeterminePlayoffWinner);
    /// AllIdenticalInAllCategories when every level was equal.
    /// </summary>
    public enum PlayoffTiebreakType
    {
        AllIdenticalInAllCategories = 0,
        FoulPoints = 1,
        HangarPoints = 2,
        AutoTaxiAndCargoPoints = 3
    }
}
