// Stand-in for Microsoft.AspNetCore.Hosting.WindowsServices.WebHostService: a ServiceBase that starts
// the web host when the service starts and stops and disposes it when the service stops, with the
// OnStarting/OnStarted/OnStopping/OnStopped hooks the project's services override.
using System.ServiceProcess;

namespace Microsoft.AspNetCore.Hosting.WindowsServices
{
    public class WebHostService : ServiceBase
    {
        private readonly IWebHost host;

        public WebHostService(IWebHost host)
        {
            this.host = host;
        }

        protected sealed override void OnStart(string[] args)
        {
            OnStarting(args);
            host.Start();
            OnStarted();
        }

        protected sealed override void OnStop()
        {
            OnStopping();
            try
            {
                host.StopAsync().GetAwaiter().GetResult();
            }
            finally
            {
                host.Dispose();
                OnStopped();
            }
        }

        protected virtual void OnStarting(string[] args) { }

        protected virtual void OnStarted() { }

        protected virtual void OnStopping() { }

        protected virtual void OnStopped() { }
    }
}
