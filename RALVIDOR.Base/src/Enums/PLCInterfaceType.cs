/*
 * Chooses the PLC interface. ClientAce is 0, so an unset value selects it, while Unknown is -1.
 */
namespace RALVIDOR.Base.Enums
{
    public enum PLCInterfaceType
    {
        Unknown = -1,
        ClientAce = 0,
        OPCUA = 1
    }
}
