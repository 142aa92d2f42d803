/*
 * Supplies a single read-only service name string, whose value each implementation decides.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface ISignalRHostServiceNameProvider
    {
        string ServiceName { get; }
    }
}
