/*
 * Nine levels, Zero to Eight, whose underlying values equal their names.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum FuelUnitsPendingLightingType
    {
        Zero,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight
    }
}
