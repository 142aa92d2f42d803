/*
 * Exposes a single read-only service name string; implementations choose its value.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IFieldServerWebHostServiceNameProvider
    {
        string ServiceName { get; }
    }
}
