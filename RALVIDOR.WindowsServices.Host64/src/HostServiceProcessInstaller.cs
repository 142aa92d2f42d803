/*
 * Makes the services installed in this process run under the LocalSystem account.
 */
using System.ServiceProcess;

namespace RALVIDOR.WindowsServices.Host64
{
    class HostServiceProcessInstaller : ServiceProcessInstaller
    {
        public HostServiceProcessInstaller()
        {
            Account = ServiceAccount.LocalSystem;
        }
    }
}
