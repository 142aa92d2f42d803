/*
 * Lists 5 GHz access point channels, each valued at its centre frequency in MHz, with 0 meaning
 * none selected.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AccessPointChannelsType
    {
        NoChannelSelected = 0,
        Channel_36 = 5180,
        Channel_40 = 5200,
        Channel_44 = 5220,
        Channel_48 = 5240,
        Channel_149 = 5745,
        Channel_153 = 5765,
        Channel_157 = 5785,
        Channel_161 = 5805,
        Channel_165 = 5825
    }
}
