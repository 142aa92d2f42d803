/*
 * Lists sync target environments. None is declared first, so it is the default value of the enum.
 */
namespace RALVIDOR.Contract
{
    public enum SyncEndpoint
    {
        None,
        Production,
        Staging,
        Development
    }
}
