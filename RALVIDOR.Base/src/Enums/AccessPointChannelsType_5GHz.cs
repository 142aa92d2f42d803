/*
 * 5 GHz channel choices whose values are 5000 + 5 × channel, e.g. 36 gives 5180; zero means none
 * selected.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AccessPointChannelsType_5GHz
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
        Channel_165 = 5825,
    }
}
