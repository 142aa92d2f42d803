/*
 * Supplies the fixed Windows service name of the Extended host through its provider interface.
 */
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract
{
    public class ExtendedHostServiceNameProvider : IExtendedHostServiceNameProvider
    {
        public string ServiceName => "RALVIDOR.WindowsServices.Extended";
    }
}
