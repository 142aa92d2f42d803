using Autofac;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.WindowsServices;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.WindowsServices.SignalR
{
    /// <summary>
    /// Windows service wrapper around the SignalR web host; it owns the Autofac lifetime scope.
    /// </summary>
    public class SignalRHostService : WebHostService
    {
        private ILifetimeScope context;
        private readonly ILogger logger;

        public SignalRHostService(ILifetimeScope contextParam, ISignalRHostServiceNameProvider providerName,
            ILogger<SignalRHostService> loggerParam, IWebHost webHostParam) : base(webHostParam)
        {
            this.context = contextParam;
            this.logger = loggerParam.ThrowIfNull(nameof(loggerParam));
            providerName.ThrowIfNull(nameof(providerName));
            this.ServiceName = providerName.ServiceName.ThrowIfNullOrEmpty("providerName.ServiceName");
            this.CanStop = true;
            this.AutoLog = true;
        }

        protected override void OnStarting(string[] args)
        {
            logger.LogInformation("SignalRHost-OnStarting");
            base.OnStarting(args);
        }

        protected override void OnStopping()
        {
            logger.LogInformation("SignalRHost-OnStopping");
            base.OnStopping();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.context != null)
            {
                this.context.Dispose();
                this.context = null;
            }
            base.Dispose(disposing);
        }
    }
}
