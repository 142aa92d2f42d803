/*
 * Marks an auxiliary IO as unused or as a red or blue spare. NotInUse is zero, the default.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AuxIOConfigType
    {
        NotInUse = 0,
        RedSpare = 1,
        BlueSpare = 2
    }
}
