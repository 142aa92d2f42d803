/*
 * Touchpad state stored in one signed byte: None is 0 and ReadyForTakeoff is 1.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum EndGameType : sbyte
    {
        None,
        ReadyForTakeoff
    }
}
