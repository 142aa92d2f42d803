/*
 * Registers the web host as an automatically started Windows service, with a delayed start, that
 * depends on two other services. The name for this service and the names of the services it
 * depends on each come from their own name providers, and a null provider or an empty name stops
 * construction.
 */
namespace RALVIDOR.FieldServer.Web
{
    using RALVIDOR.Base;
    using RALVIDOR.Common.Base;
    using RALVIDOR.Contract.Interfaces;
    using System.ServiceProcess;

    internal class FieldServerWebHostServiceInstaller : ServiceInstaller
    {
        public FieldServerWebHostServiceInstaller(IFieldServerWebHostServiceNameProvider providerParam,
            ISignalRHostServiceNameProvider signalrProviderParam,
            IFRCSQLExpressHostServiceNameProvider sqlProviderParam)
        {
            providerParam.ThrowIfNull(nameof(providerParam));
            var serviceName = providerParam.ServiceName.ThrowIfNullOrEmpty("providerParam.ServiceName");

            signalrProviderParam.ThrowIfNull(nameof(signalrProviderParam));
            var signalrServiceName = signalrProviderParam.ServiceName.ThrowIfNullOrEmpty("signalrProviderParam.ServiceName");

            sqlProviderParam.ThrowIfNull(nameof(sqlProviderParam));
            var sqlServiceName = sqlProviderParam.ServiceName.ThrowIfNullOrEmpty("sqlProviderParam.ServiceName");

            this.ServiceName = serviceName;


            // The name shown in the service manager is the same as the service name.
            DisplayName = serviceName;
            Description = "FieldServer Web Service";

            StartType = ServiceStartMode.Automatic;

            this.DelayedAutoStart = true;

            // The service manager starts the SQL and SignalR services before this one, and it will
            // not start this service if either of them cannot run.
            ServicesDependedOn = new[] { sqlServiceName, signalrServiceName };
        }
    }
}
