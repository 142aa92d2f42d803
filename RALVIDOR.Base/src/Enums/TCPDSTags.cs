/*
 * Byte-sized tag numbers: the version tags use 0 to 7 and the rest use 20 to 28, leaving 8 to 19
 * unnamed. Casting an unlisted byte gives an unnamed value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum TCPDSTags : byte
    {
        WPILibVersion = 0,
        RIOVersion = 1,
        DSVersion = 2,
        PDPVersion = 3,
        PCMVersion = 4,
        CANJagVersion = 5,
        CANTalonVersion = 6,
        ThirdPartyDeviceVersion = 7,
        EventCode = 20,
        UsageData = 21,
        LogData = 22,
        ErrorAndEventData = 23,
        TeamNumber = 24,
        StationInfo = 25,
        ChallengeQuestion = 26,
        ChallengeResponse = 27,
        DSPing = 28
    }
}
