/*
 * Lighting states for a switch or scale plate, set through IGameSpecificFieldLightingService. Each
 * color has plain, low, owned, boosted, forced and sequential variants, and White and Disabled are
 * added.
 */
namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum PlateLightType
    {
        Red = 0,
        RedLow = 1,
        Blue = 2,
        BlueLow = 3,
        RedOwned = 4,
        BlueOwned = 5,
        RedBoosted = 6,
        BlueBoosted = 7,
        RedForced = 8,
        BlueForced = 9,
        White = 10,
        RedSequential = 11,
        BlueSequential = 12,
        Disabled = 13
    }
}
