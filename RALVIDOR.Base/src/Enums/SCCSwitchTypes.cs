/*
 * Names the SCC switch model, with Unknown (0) as the unset value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum SCCSwitchTypes
    {
        Unknown = 0,
        Stratix8000 = 1,
        Stratix5400 = 2,
        InternalRouter = 3,
    }
}
