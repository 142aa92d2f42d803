using Autofac;
using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace RALVIDOR.Base
{
    /// <summary>
    /// ServiceHostSingletonInitializerBase is an abstract class that inherits from IServiceHostInitializer.
    /// </summary>
    /// <typeparam name="TImplementation">Generic TImplementation</typeparam>
    /// <typeparam name="TContract">Generic TContract</typeparam>
    public abstract class ServiceHostSingletonInitializerBase<TImplementation, TContract> : IServiceHostInitializer
    {
        /// <summary>
        /// Lifetime scope
        /// </summary>
        protected ILifetimeScope lifetimeScope = null;

        /// <summary>
        /// SeverHost
        /// </summary>
        private ServiceHost serviceHost = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lifetimeScopeParam">Lifetime scope</param>
        protected ServiceHostSingletonInitializerBase(ILifetimeScope lifetimeScopeParam)
            : base()
        {
            // This gives the initializer its own child scope, so disposing it ends only this
            // host's resolutions and leaves the caller's scope alive.
            this.lifetimeScope = lifetimeScopeParam.BeginLifetimeScope();
        }

        /// <summary>
        /// Constructs and opens the ServiceHost instance.
        /// </summary>
        /// <returns>ServiceHost</returns>
        public ServiceHost Initialize()
        {
            this.serviceHost = this.CreateServiceHost();
            // The contracts' known types reach their operations' serializers, also under Mono.
            foreach (ServiceEndpoint endpoint in this.serviceHost.Description.Endpoints)
            {
                KnownTypesSerializerOperationBehavior.Apply(endpoint.Contract);
            }

            // No dependency injection behavior is added here, because the host serves the single
            // instance handed to its constructor.
            this.serviceHost.Open();

            return this.serviceHost;
        }

        /// <summary>
        /// Create service host
        /// </summary>
        /// <returns>ServiceHost</returns>
        protected virtual ServiceHost CreateServiceHost()
        {
            // The contract is resolved once, and that object answers every call. WCF requires the
            // service class to use InstanceContextMode.Single with this constructor.
            return new ServiceHost(this.lifetimeScope.Resolve<TContract>());
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~ServiceHostSingletonInitializerBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed objects are touched only on the Dispose path; the finalizer path releases
            // nothing.
            if (disposing)
            {
                if (this.serviceHost != null)
                {
                    // Close on a faulted host throws, so a faulted host is aborted instead.
                    if (this.serviceHost.State != CommunicationState.Faulted)
                    {
                        this.serviceHost.Close();
                    }
                    else
                    {
                        this.serviceHost.Abort();
                    }
                }
                if (this.lifetimeScope != null)
                {
                    this.lifetimeScope.Dispose();
                    // Nulling the field makes a second Dispose skip the scope.
                    this.lifetimeScope = null;
                }
            }
        }
    }
}
