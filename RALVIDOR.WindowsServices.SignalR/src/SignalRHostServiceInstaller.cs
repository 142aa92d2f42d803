/*
 * Registers the SignalR host as an automatically started Windows service, naming it through the
 * same provider interface the host uses so both agree on one name.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.WindowsServices.SignalR
{
    /// <summary>
    ///     Installer for the SignalR host service.
    /// </summary>
    [RunInstaller(true)]
    internal class SignalRHostServiceInstaller : ServiceInstaller
    {
        #region Constructors and Destructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public SignalRHostServiceInstaller(ISignalRHostServiceNameProvider providerParam)
        {
            providerParam.ThrowIfNull(nameof(providerParam));
            // A null or empty name throws here, before any installer property is set.
            var serviceName = providerParam.ServiceName.ThrowIfNullOrEmpty($"{nameof(providerParam)}.{nameof(providerParam.ServiceName)}");
            // Set the services properties
            ServiceName = serviceName;
            // The display name reuses the service name unchanged.
            DisplayName = serviceName;
            Description = "SignalR Service";
            StartType = ServiceStartMode.Automatic;
        }

        #endregion
    }
}
