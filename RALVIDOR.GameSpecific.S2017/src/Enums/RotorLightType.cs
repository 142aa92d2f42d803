/*
 * Selects no light, one of two auto rotor lights per alliance, or all of them.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum RotorLightType
    {
        None,
        BlueRotor1,
        BlueRotor2,
        RedRotor1,
        RedRotor2,
        All
    }
}
