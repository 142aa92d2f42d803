using RALVIDOR.Contract.Service;
using System.ServiceModel;
namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// This service is used to invoke methods on subscribers
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class MessageSubscriptionService : SubscriptionManager<IMessageEvents>, IMessageSubscriptionService
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageSubscriptionService()
            : base()
        {
        }

        #endregion
    }
}
