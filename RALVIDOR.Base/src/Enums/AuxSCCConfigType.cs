/*
 * Marks an auxiliary SCC as unused or as a red or blue spare, with NotInUse (0) as the default.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AuxSCCConfigType
    {
        NotInUse = 0,
        RedSpare = 1,
        BlueSpare = 2
    }
}
