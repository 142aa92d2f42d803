/*
 * Four placement states for a cube, with None as the zero default.
 */
namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum CubePlacementType
    {
        None = 0,
        Placed = 1,
        PlacedAndPlayed = 2,
        Played = 3
    }
}
