/*
 * Starts an OWIN self-hosted web app configured by SignalRStartup at the URL in the "SignalRURL"
 * app setting, and owns a child Autofac lifetime scope. Start launches the host; Dispose releases
 * the child scope and the host handle.
 */
using Autofac;
using Autofac.Extras.NLog;
using Autofac.Integration.Owin;
using Autofac.Integration.SignalR;
using Microsoft.Owin.Hosting;
using System;
using System.Configuration;
using System.Diagnostics;

namespace RALVIDOR.WindowsServices.SignalR
{
    public class SignalRBootstrapper : IDisposable
    {
        private readonly ILifetimeScope context;
        private ILogger logger;
        private IDisposable webAppDisposable;

        public SignalRBootstrapper(ILifetimeScope contextParam, ILogger loggerParam)
        {
            // A child scope is opened here and disposed with this object, leaving the caller's
            // scope untouched.
            context = contextParam.BeginLifetimeScope();

            logger = loggerParam;
        }

        public void Start()
        {
            string url = ConfigurationManager.AppSettings["SignalRURL"];
            // The returned handle keeps the host listening until it is disposed.
            webAppDisposable = WebApp.Start<SignalRStartup>(url);

            Trace.Listeners.Remove("HostingTraceListener");
            Trace.Listeners.Remove("HostingTraceSource");
        }

        #region IDispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SignalRBootstrapper()
        {
            // With false, the finalizer releases nothing.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (context != null)
                    context.Dispose();

                //// Free other state (managed objects).
                if (webAppDisposable != null)
                {
                    webAppDisposable.Dispose();
                    // Nulling the field makes a repeated Dispose skip the host.
                    webAppDisposable = null;
                }
            }
        }

        #endregion
    }
}
