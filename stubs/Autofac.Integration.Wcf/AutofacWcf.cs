// Stand-in for Autofac.Integration.Wcf (Autofac.Wcf): UseWcfSafeRelease on a registration and
// ServiceHostBase.AddDependencyInjectionBehavior<TContract>(ILifetimeScope), written from the callers.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Autofac.Builder;

namespace Autofac.Integration.Wcf
{
    public static class RegistrationExtensions
    {
        /// <summary>On release a WCF channel is closed, or aborted when it is faulted or closing fails.</summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> UseWcfSafeRelease<TLimit, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration)
        {
            return registration.OnRelease(instance =>
            {
                var channel = instance as ICommunicationObject;
                if (channel == null) return;
                try
                {
                    if (channel.State == CommunicationState.Faulted) channel.Abort();
                    else channel.Close();
                }
                catch (Exception)
                {
                    channel.Abort();
                }
            });
        }
    }

    public static class ServiceHostBaseExtensions
    {
        /// <summary>Each service instance is resolved as TContract from a new child scope of lifetimeScope, ended with the instance.</summary>
        public static void AddDependencyInjectionBehavior<TContract>(this ServiceHostBase serviceHost, ILifetimeScope lifetimeScope)
        {
            serviceHost.Description.Behaviors.Add(new AutofacDependencyInjectionServiceBehavior(lifetimeScope, typeof(TContract)));
        }
    }

    public class AutofacDependencyInjectionServiceBehavior : IServiceBehavior, IInstanceProvider
    {
        private readonly ILifetimeScope rootScope;
        private readonly Type contractType;
        private readonly System.Collections.Concurrent.ConcurrentDictionary<object, ILifetimeScope> scopes = new System.Collections.Concurrent.ConcurrentDictionary<object, ILifetimeScope>();

        public AutofacDependencyInjectionServiceBehavior(ILifetimeScope rootScopeParam, Type contractTypeParam)
        {
            rootScope = rootScopeParam;
            contractType = contractTypeParam;
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
                foreach (var endpoint in channelDispatcher.Endpoints)
                    if (!endpoint.IsSystemEndpoint) endpoint.DispatchRuntime.InstanceProvider = this;
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }

        public object GetInstance(InstanceContext instanceContext) => GetInstance(instanceContext, null);

        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            var scope = rootScope.BeginLifetimeScope();
            var instance = scope.Resolve(contractType);
            scopes[instance] = scope;
            return instance;
        }

        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
            ILifetimeScope scope;
            if (scopes.TryRemove(instance, out scope)) scope.Dispose();
        }
    }
}
