/*
 * Builds an Autofac container from a Microsoft service collection that holds only logging
 * services, and attaches NLog to its singleton logger factory. Start then logs a message and runs
 * every IServiceHostInitializer the container resolves. Dispose releases the container and nulls
 * it, so Start must not be called after Dispose.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using RALVIDOR.Base;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace RALVIDOR.WindowsServices.Base.GameSpecific
{
    public class BaseGameSpecificBootstrapper : IDisposable
    {
        private IContainer container;

        public BaseGameSpecificBootstrapper()
        {
            ContainerBuilder builder = new ContainerBuilder();
            ServiceCollection services = new ServiceCollection();

            services.AddSingleton<ILoggerFactory, LoggerFactory>();
            services.AddSingleton(typeof(ILogger<>), typeof(Logger<>));
            // Trace lets every level through the Microsoft filter, leaving further filtering to
            // the NLog configuration.
            services.AddLogging(setMinLevel => setMinLevel.SetMinimumLevel(LogLevel.Trace));
            builder.Populate(services);

            container = builder.Build();
            // The factory is a singleton owned by the root container, so NLog set up through this
            // short-lived scope stays on the instance later loggers use.
            using (ILifetimeScope scope = container.BeginLifetimeScope())
            {
                ILoggerFactory logFactory = scope.Resolve<ILoggerFactory>();
                logFactory.AddNLog();
                logFactory.ConfigureNLog("RALVIDOR.WindowsServices.Host64.exe.nlog");
            }
        }

        public void Start()
        {
            container.Resolve<ILogger<BaseGameSpecificBootstrapper>>().LogInformation("BaseGameSpecificBootstrapper Start");

            // Initializers run one after another in resolution order; if none are registered the
            // loop does nothing.
            foreach (var  initializer in container.Resolve<IEnumerable<IServiceHostInitializer>>())
            {
                initializer.Initialize();
            }
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~BaseGameSpecificBootstrapper()
        {
            Dispose(false);
        }
        /// <summary>
        /// A finalizer call passes false and touches nothing. Disposal errors are swallowed and the
        /// field is nulled, so repeat calls are no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (container != null)
                {
                    try
                    {
                        container.Dispose();
                    }
                    catch (Exception) { }
                    finally
                    {
                        container = null;
                    }
                }
            }
        }
        #endregion
    }
}
