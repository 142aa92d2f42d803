namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Zero is EventsAndTeams, so an unset value selects that group.
    /// </summary>
    public enum RALVIDORSyncGroups
    {
        EventsAndTeams = 0,
        Awards = 1
    }
}
