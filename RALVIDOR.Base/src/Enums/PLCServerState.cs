/*
 * Holds the PLC server connection state. UNDEFINED (0) is the default and CONNECTED is 4.
 */
namespace RALVIDOR.Base.Enums
{
    public enum PLCServerState
    {
        UNDEFINED = 0,
        DISCONNECTED = 1,
        ERRORSHUTDOWN = 2,
        ERRORWATCHDOG = 3,
        CONNECTED = 4
    }
}
