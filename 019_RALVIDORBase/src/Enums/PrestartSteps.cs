namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Members are numbered by position, so SetPLC is twelve and EnableTeamNetworkPorts thirteen.
    /// </summary>
    public enum PrestartSteps
    {
        DisableTeamNetworkPorts,
        UpdateSchedule,
        SetTeamSign,
        SetNetworkMonitor,
        ClearAPandRouter,
        SetDriverStationService,
        SetBlue1,
        SetBlue2,
        SetBlue3,
        SetRed1,
        SetRed2,
        SetRed3,
        SetPLC,
        EnableTeamNetworkPorts,
        /// <summary>
        /// Each retry name carries its own value; RetryGameSpecific15 is 14, one below its suffix.
        /// </summary>
        RetryGameSpecific15,
        RetryGameSpecific16,
        RetryGameSpecific17,
        RetryGameSpecific18,
        RetryGameSpecific19,
        RetryGameSpecific20,
        RetryGameSpecific21,
        RetryGameSpecific22,
        RetryGameSpecific23,
        RetryGameSpecific24
    }
}
