/*
 * Selects no rotor, one of four rotors per alliance, or all of them; None is 0 and All is 9.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum RotorType
    {
        None,
        BlueRotor1,
        BlueRotor2,
        BlueRotor3,
        BlueRotor4,
        RedRotor1,
        RedRotor2,
        RedRotor3,
        RedRotor4,
        All
    }
}
