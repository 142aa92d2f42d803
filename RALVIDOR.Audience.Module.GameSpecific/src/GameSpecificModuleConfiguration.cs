using Autofac;
using RALVIDOR.Audience.Module.GameSpecific;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using System;
using System.Configuration;
using System.Reflection;
using GameSpecificModule = RALVIDOR.Audience.Module.GameSpecific.GameSpecificModule;

namespace RALVIDOR.Audience.Module.GameSpecific
{
    /// <summary>
    /// Autofac module that wires the hub client, the REST data service and every view model of this
    /// assembly.
    /// </summary>
    public class GameSpecificModuleConfiguration : Autofac.Module
    {
        /// <summary>
        /// A missing SignalREndpoint or RestAPIEndpoint setting makes the Uri constructor throw
        /// here, during container build.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // get my modules and views into the bootstrapped space
            builder.RegisterType<GameSpecificModule>();

            // /////////////////// Register the Data Service for SignalR /////////////////
            var signalREndpoint = new Uri(ConfigurationManager.AppSettings["SignalREndpoint"]);
            // A single shared hub client, so the timeouts are set and Initialize runs once, on
            // first resolve, before any consumer sees it.
            builder.RegisterType<GameSpecificHubClient>().As<IGameSpecificHubClient>()
                .WithParameter("clientUriParam",
                    signalREndpoint)
                .SingleInstance()
                .OnActivating(args =>
                {
                    // This module knows when the HubClient is loaded, so it sets the timeouts, then initializes the connection
                    var settings = args.Context.Resolve<ISettingsDataService>();
                    // Timeouts must be assigned before Initialize, because the connection is
                    // opened there and takes the values it sees at that point.
                    args.Instance.ServerTimeout =
                        settings.SignalRServerTimeout;
                    args.Instance.HandshakeTimeout =
                        settings.SignalRClientHandshakeTimeout; // close from the client if server does't respond in X ms.
                    args.Instance.Initialize();
                });

            // ///////// Register the Data Service for Reading and Writing Values from the API ///////////////
            // Register Data Service for Audience GameSpecific
            var restApiEndpoint = new Uri(ConfigurationManager.AppSettings["RestAPIEndpoint"]);
            // One data service per lifetime scope, built with the configured REST endpoint as its
            // Uri argument.
            builder.RegisterType<AudienceGameSpecificRemoteDataService>().As<IAudienceGameSpecificDataService>()
                .InstancePerLifetimeScope()
                .WithParameter(new TypedParameter(typeof(Uri), restApiEndpoint));

            // //////////////////// Register all the views and viewmodels ///////////////////
            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly()).Where(t => t.Name.EndsWith("ViewModel"));
            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly()).Where(t => t.Namespace == typeof(Views.RTSContainer).Namespace);
        }
    }
}
