using System.ServiceProcess;

namespace RALVIDOR.WindowsServices.SignalR
{
    /// <summary>
    /// Registered with install order 1, ahead of the service installer.
    /// </summary>
    internal class HostServiceProcessInstaller : ServiceProcessInstaller
    {
        public HostServiceProcessInstaller()
        {
            // The services will run under the system account.
            Account = ServiceAccount.LocalSystem;
        }
    }
}
