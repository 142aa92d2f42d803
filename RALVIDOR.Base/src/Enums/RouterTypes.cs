/*
 * Selects the router model. Legacy is 0, the default, and Stratix5900 is 1.
 */
namespace RALVIDOR.Base.Enums
{
    public enum RouterTypes
    {
        Legacy,
        Stratix5900
    }
}
