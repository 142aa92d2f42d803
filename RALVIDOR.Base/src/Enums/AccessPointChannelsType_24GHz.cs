namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Values are 802.11 centre frequencies in MHz (2407 + 5 x channel); zero means no channel.
    /// </summary>
    public enum AccessPointChannelsType_24GHz
    {
        NoChannelSelected = 0,
        Channel_1 = 2412,
        Channel_2 = 2417,
        Channel_3 = 2422,
        Channel_4 = 2427,
        Channel_5 = 2432,
        Channel_6 = 2437,
        Channel_7 = 2442,
        Channel_8 = 2447,
        Channel_9 = 2452,
        Channel_10 = 2457,
        Channel_11 = 2462,
    }
}
