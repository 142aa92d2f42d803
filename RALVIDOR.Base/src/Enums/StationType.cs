/*
 * Station slots 1 to 3, with None as the default 0.
 */
namespace RALVIDOR.Base.Enums
{
    public enum StationType
    {
        None = 0,
        Station1 = 1,
        Station2 = 2,
        Station3 = 3
    }
}
