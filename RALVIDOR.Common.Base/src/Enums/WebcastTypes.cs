namespace RALVIDOR.Common.Base.Enums
{
    public enum WebcastPresentationType
    {
        Unknown = 0,
        CreativeCut = 1,
        StaticMulticam = 2,
        StaticSingleCam = 3
    }

    public enum WebcastServiceProvidersType
    {
        Unknown = 0,
        Twitch = 1,
        Youtube = 2
    }

    /// <summary>
    /// Values are spaced (1, 10, 20, 99), which leaves room for new classifications between them.
    /// </summary>
    public enum WebcastClassificationType
    {
        Unknown = 0,
        FIRSTWebcastUnit = 1,

        PartnerFullParity = 10,
        PartnerVerified = 20,

        Other = 99
    }
}
