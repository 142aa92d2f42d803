/*
 * Names the team sign hardware. The first two members take 0 and 1 implicitly, so None = 2 follows
 * them without a clash.
 */
namespace RALVIDOR.Base.Enums
{
    public enum TeamSignHWTypes
    {
        EDI_ED402_117,
        CYPRX_IDL5420,
        None = 2,
        Hotronic = 3,
        F9_V1 = 4
    }
}
