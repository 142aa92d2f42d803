/*
 * Numbers the prestart steps. The first block takes implicit values from 0, so reordering or
 * inserting there changes every later implicit value.
 */
namespace RALVIDOR.Base.Enums
{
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
        /// Each RetryGameSpecificN gets N minus 1: RetryGameSpecific15 is 14 and
        /// RetryGameSpecific24 is 23. So the explicit Nothing = 24 follows with no gap or clash.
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
        RetryGameSpecific24,
        // The match controller's prestart runs the steps from Nothing to PrestartComplete in this order.
        Nothing = 24,
        MatchDBSave = 25,
        SendDisabledDTO = 26,
        SendDriverStationActive = 27,
        SendMatchBeginTCP = 28,
        SendSegmentStartTCP = 29,
        DistanceAndHeight = 30,
        RegenerateDriverStationList = 31,
        CheckWirelessStatus = 32,
        CheckDriverStationStatus = 33,
        GenerateDriverStationReport = 34,
        PutMonitorResultsToDB = 35,
        GenerateVersionReports = 36,
        PutVersionResultsToDB = 37,
        UpdateFTACOnTimeVersion = 38,
        UpdateFTAPLCOnTimeVersion = 39,
        UpdateFTAPLCContactorClosed = 40,
        CheckAccesPoints = 41,
        /// <summary>
        /// PrestartComplete (42) is the highest value. It closes the 19 explicit steps that start
        /// at 24.
        /// </summary>
        PrestartComplete = 42
    }
}
