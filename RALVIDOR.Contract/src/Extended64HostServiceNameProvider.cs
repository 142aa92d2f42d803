/*
 * Supplies the fixed Windows service name of the Extended64 host through its provider interface.
 */
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract
{
    public class Extended64HostServiceNameProvider : IExtended64HostServiceNameProvider
    {
        public string ServiceName => "RALVIDOR.WindowsServices.Extended64";
    }
}
