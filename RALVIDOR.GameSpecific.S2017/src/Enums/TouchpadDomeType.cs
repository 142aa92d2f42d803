/*
 * Selects no dome, one of three touchpad domes per alliance, or all of them.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum TouchpadDomeType
    {
        None,
        BlueNear,
        BlueMiddle,
        BlueFar,
        RedNear,
        RedMiddle,
        RedFar,
        All
    }
}
