/*
 * Rocket light state; Solid takes the next value after Off, 1.
 */
namespace RALVIDOR.GameSpecific.S2019.Enums
{
    public enum RocketLightType : sbyte
    {
        Off = 0,
        Solid
    }
}
