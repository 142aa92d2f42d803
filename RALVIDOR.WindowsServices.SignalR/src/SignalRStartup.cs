using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;
using NLog.Web;

namespace RALVIDOR.WindowsServices.SignalR
{
    /// <summary>
    /// Maps each hub on the path its clients join to the SignalR endpoint: /infrastructureHub,
    /// /fieldMonitorHub, /ftaAppHub and /gameSpecificHub.
    /// </summary>
    public class SignalRStartup
    {
        public SignalRStartup(IHostingEnvironment hostingParam)
        {
            hostingParam.ConfigureNLog("RALVIDOR.WindowsServices.SignalR.exe.nlog");
        }

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddSignalR();
        }

        public void Configure(IApplicationBuilder app, ILoggerFactory loggerFactory)
        {
            loggerFactory.AddNLog();

            app.UseMiddleware<ExceptionCatchMiddleware>();

            app.UseSignalR(routes =>
            {
                routes.MapHub<InfrastructureHub>("/" + InfrastructureHub.HubName);
                routes.MapHub<FieldMonitorHub>("/" + FieldMonitorHub.HubName);
                routes.MapHub<FTAAppHub>("/" + FTAAppHub.HubName);
                routes.MapHub<GameSpecificHub>("/" + GameSpecificHub.HubName);
            });
        }
    }
}
