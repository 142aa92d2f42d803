/*
 * Supplies the fixed service name of the SignalR host through ISignalRHostServiceNameProvider.
 */
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract
{
    public class SignalRHostServiceNameProvider : ISignalRHostServiceNameProvider
    {
        public string ServiceName
        {
            get
            {
                return "RALVIDOR.WindowsServices.SignalR";
            }
        }
    }
}
