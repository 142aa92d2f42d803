namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Values are sparse and listed out of numeric order, so keep each number exactly as written.
    /// </summary>
    public enum ITTournamentType
    {
        None = 0,
        Regional = 7,
        QualifyingEvent = 75,
        QualifyingChampionship = 77,
        DistrictParent = 178,
        RegionalParent = 179,
        RemoteEvent = 144,
        Championship = 5
    }

    /// <summary>
    /// All is zero, so an unset sync type means All.
    /// </summary>
    public enum ITDbSyncTypes
    {
        All = 0,
        Base = 1,
        Nightly = 2,
        Awards = 3,
        Registrations = 4,
        Teams = 5,
        TeamDetails = 6,
        Districts = 7,
        Events = 8,
        EventDetails = 9,
        Seasons = 10,
        CMPQuals = 11,
        KeyVolunteers = 12,
        GameSpecific = 13,
        NightlyEmails = 14,
    }
}
