/*
 * Sets the Windows service process installer to run the installed service under the LocalSystem
 * account.
 */
using System.ServiceProcess;

namespace RALVIDOR.FieldServer.Web
{
    class HostServiceProcessInstaller : ServiceProcessInstaller
    {
        public HostServiceProcessInstaller()
        {
            this.Account = ServiceAccount.LocalSystem;
        }
    }
}
