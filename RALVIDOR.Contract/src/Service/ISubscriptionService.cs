using System.ServiceModel;

namespace RALVIDOR.Contract.Service
{
    /// <summary>
    /// The service providing event pub-sub service (match event, field control event, etc.)
    /// </summary>
    [ServiceContract]
    public interface ISubscriptionService
    {
        #region service - client operations
        /// <summary>
        /// Subscribe events.
        /// For the operations available, please reference IMessageEvents interface
        /// </summary>
        /// <param name="eventOperation"></param>
        [OperationContract]
        void Subscribe(string eventOperation);

        /// <summary>
        /// Unsubscribe events.
        /// </summary>
        /// <param name="eventOperation"></param>
        [OperationContract]
        void Unsubscribe(string eventOperation);
        #endregion
    }
}
