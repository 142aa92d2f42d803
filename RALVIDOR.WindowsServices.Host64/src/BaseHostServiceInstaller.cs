/*
 * Configures the installation of the Base service. The name provider supplies both its service
 * name and its display name. It starts automatically after the delayed-start wait and depends on
 * the SQL and SignalR services, whose names come from their own providers. Each provider and name
 * is checked first, so a null provider or an empty name throws before any setting is made.
 */
using System.ServiceProcess;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.WindowsServices.Host64
{
    class BaseHostServiceInstaller : ServiceInstaller
    {
        public BaseHostServiceInstaller(IBaseHostServiceNameProvider providerParam, ISignalRHostServiceNameProvider signalrProviderParam, IFRCSQLExpressHostServiceNameProvider sqlProviderParam)
        {
            providerParam.ThrowIfNull(nameof(providerParam));
            var serviceName = providerParam.ServiceName.ThrowIfNullOrEmpty("providerParam.ServiceName");
            signalrProviderParam.ThrowIfNull(nameof(signalrProviderParam));
            var signalrServiceName = signalrProviderParam.ServiceName.ThrowIfNullOrEmpty("signalrProviderParam.ServiceName");
            sqlProviderParam.ThrowIfNull(nameof(sqlProviderParam));
            var sqlServiceName = sqlProviderParam.ServiceName.ThrowIfNullOrEmpty("sqlProviderParam.ServiceName");

            ServiceName = serviceName;
            DisplayName = serviceName;

            Description = "RALVIDOR Base Service";
            StartType = ServiceStartMode.Automatic;
            DelayedAutoStart = true;

            ServicesDependedOn = new string[] { sqlServiceName, signalrServiceName };
        }
    }
}
