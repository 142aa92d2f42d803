/*
 * Supplies a read-only service name string to its consumers.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IBaseHostServiceNameProvider
    {
        string ServiceName { get; }
    }
}
