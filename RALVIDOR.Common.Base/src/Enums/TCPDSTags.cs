namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Byte-backed, so every tag must fit in 0 to 255.
    /// </summary>
    public enum TCPDSTags : byte
    {
        WPILibVersion = 0x00,
        RIOVersion = 0x01,
        DSVersion = 0x02,
        PDPVersion = 0x03,
        PCMVersion = 0x04,
        CANJagVersion = 0x05,
        CANTalonVersion = 0x06,
        ThirdPartyDeviceVersion = 0x07,

        EventCode = 0x14,
        UsageData = 0x15,
        LogData = 0x16,
        ErrorAndEventData = 0x17,
        /// <summary>
        /// TeamNumber is written in decimal: 24 is 0x18, which fills the gap between 0x17 and 0x19.
        /// </summary>
        TeamNumber = 24,

        StationInfo = 0x19,
        ChallengeQuestion = 0x1A,
        ChallengeResponse = 0x1B,
        GameSpecificData = 0x1C,

        DSPing = 0x1D
    }
}
