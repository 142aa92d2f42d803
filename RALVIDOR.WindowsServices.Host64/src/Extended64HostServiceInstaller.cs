/*
 * Sets up the installation of the Extended64 service in the same shape as the Base installer. Its
 * provided name serves as both service name and display name, and it starts automatically with a
 * delay. The service control manager must start the SQL and SignalR services, named by their
 * providers, before this one. A null provider or an empty name throws in the constructor.
 */
using System.ServiceProcess;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.WindowsServices.Host64
{
    class Extended64HostServiceInstaller : ServiceInstaller
    {
        public Extended64HostServiceInstaller(IExtended64HostServiceNameProvider providerParam, ISignalRHostServiceNameProvider signalrProviderParam, IFRCSQLExpressHostServiceNameProvider sqlProviderParam)
        {
            providerParam.ThrowIfNull(nameof(providerParam));

            var serviceName = providerParam.ServiceName.ThrowIfNullOrEmpty("providerParam.ServiceName");
            signalrProviderParam.ThrowIfNull(nameof(signalrProviderParam));
            var signalrServiceName = signalrProviderParam.ServiceName.ThrowIfNullOrEmpty("signalrProviderParam.ServiceName");
            sqlProviderParam.ThrowIfNull(nameof(sqlProviderParam));
            var sqlServiceName = sqlProviderParam.ServiceName.ThrowIfNullOrEmpty("sqlProviderParam.ServiceName");

            ServiceName = serviceName;
            DisplayName = serviceName;

            Description = "RALVIDOR Extended64 Service";
            StartType = ServiceStartMode.Automatic;
            DelayedAutoStart = true;

            ServicesDependedOn = new string[] { sqlServiceName, signalrServiceName };

        }
    }
}
