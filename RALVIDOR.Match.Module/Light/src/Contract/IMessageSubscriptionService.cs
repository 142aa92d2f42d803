using System.ServiceModel;

namespace RALVIDOR.Contract.Service
{
    /// <summary>
    /// The duplex subscription contract: a client subscribes to operations by name and is called back on
    /// IMessageEvents when the publisher fires them.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IMessageEvents))]
    public interface IMessageSubscriptionService : ISubscriptionService
    {
    }
}
