using Autofac;
using Autofac.Integration.Wcf;
using System;
using System.ServiceModel;

namespace RALVIDOR.Base
{
    /// <summary>
    /// ServiceHostInitializerBase is an abstract class that inherits from IServiceHostInitializer.
    /// </summary>
    /// <typeparam name="TImplementation">Generic TImplementation</typeparam>
    /// <typeparam name="TContract">Generic TContract</typeparam>
    public abstract class ServiceHostInitializerBase<TImplementation, TContract> : IServiceHostInitializer
    {
        private ILifetimeScope _lifetimeScope = null;
        private ServiceHost _serviceHost = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lifetimeScope">Lifetime scope</param>
        protected ServiceHostInitializerBase(ILifetimeScope lifetimeScope)
            : base()
        {
            // Each initializer works in its own child scope, so disposing it releases only what
            // this host resolved and leaves the caller's scope alive.
            this._lifetimeScope = lifetimeScope.BeginLifetimeScope();
        }

        /// <summary>
        /// Constructs the ServiceHost instance, adds dependency injection and opens it.
        /// </summary>
        /// <returns>ServiceHost</returns>
        public ServiceHost Initialize()
        {
            this._serviceHost = this.CreateServiceHost();

            // The dependency injection behavior has to be added before Open, because an opened
            // host no longer accepts changes to its behaviors. Service instances are then resolved
            // as TContract from the child scope.
            this._serviceHost.AddDependencyInjectionBehavior<TContract>(this._lifetimeScope);
            this._serviceHost.Open();

            return _serviceHost;
        }

        /// <summary>
        /// Create service host
        /// </summary>
        /// <returns>ServiceHost</returns>
        protected virtual ServiceHost CreateServiceHost()
        {
            return new ServiceHost(typeof(TImplementation));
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
        ~ServiceHostInitializerBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Diposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed objects are touched only on the Dispose path; the finalizer path releases
            // nothing.
            if (disposing)
            {
                if (this._serviceHost != null)
                {
                    // Close on a faulted host throws, so a faulted host is aborted instead.
                    if (this._serviceHost.State != CommunicationState.Faulted)
                    {
                        this._serviceHost.Close();
                    }
                    else
                    {
                        this._serviceHost.Abort();
                    }
                }
                if (this._lifetimeScope != null)
                {
                    // Nulling the field makes a second Dispose skip the scope.
                    this._lifetimeScope.Dispose();
                    this._lifetimeScope = null;
                }
            }
        }
    }
}
