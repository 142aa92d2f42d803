/*
 * Supplies the fixed Windows service name of the base host.
 */
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract
{
    public class BaseHostServiceNameProvider : IBaseHostServiceNameProvider
    {
        public string ServiceName => "RALVIDOR.WindowsServices.Base";
    }
}
