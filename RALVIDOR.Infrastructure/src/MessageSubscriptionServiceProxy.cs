using RALVIDOR.Contract.Service;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace RALVIDOR.Infrastructure
{
    /// <summary>
    /// This is the duplex service proxy.  It is used to call methods on the remote Subscription service.
    /// </summary>
    public class MessageSubscriptionServiceProxy : DuplexClientBase<IMessageSubscriptionService>, IMessageSubscriptionService
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputInstance"></param>
        public MessageSubscriptionServiceProxy(InstanceContext inputInstance)
            : base(inputInstance)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputInstance"></param>
        /// <param name="endpointConfigurationName"></param>
        public MessageSubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName)
            : base(inputInstance, endpointConfigurationName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputInstance"></param>
        /// <param name="endpointConfigurationName"></param>
        /// <param name="remoteAddress"></param>
        public MessageSubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName, string remoteAddress)
            : base(inputInstance, endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputInstance"></param>
        /// <param name="endpointConfigurationName"></param>
        /// <param name="remoteAddress"></param>
        public MessageSubscriptionServiceProxy(InstanceContext inputInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(inputInstance, endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputInstance"></param>
        /// <param name="binding"></param>
        /// <param name="remoteAddress"></param>
        public MessageSubscriptionServiceProxy(InstanceContext inputInstance, Binding binding, EndpointAddress remoteAddress)
            : base(inputInstance, binding, remoteAddress)
        {
        }

        #endregion

        #region ISubscriptionService Members

        /// <summary>
        /// This method subscribes the caller to the given event operation
        /// </summary>
        public void Subscribe(string eventOperation)
        {
            // Callbacks for the subscribed operation arrive on the callback object wrapped by the
            // InstanceContext given to the constructor, so that object must stay alive for as long
            // as the subscription is wanted. The first call through Channel opens the proxy if it
            // was not opened explicitly.
            this.Channel.Subscribe(eventOperation);
        }

        /// <summary>
        /// This method unsubscribes the caller from the given event operation
        /// </summary>
        public void Unsubscribe(string eventOperation)
        {
            // This goes over the same duplex channel. Once the proxy is closed or faulted the call
            // throws, so unsubscribing has to happen before the proxy is disposed.
            this.Channel.Unsubscribe(eventOperation);
        }

        #endregion

    }
}
