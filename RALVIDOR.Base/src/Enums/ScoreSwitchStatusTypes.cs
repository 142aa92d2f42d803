/*
 * Holds the score switch link state, with Unknown (0) as the unset value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum ScoreSwitchStatusTypes
    {
        Unknown = 0,
        Connected = 1,
        NotConnected = 2,
        ErrorDisabled = 3,
    }
}
