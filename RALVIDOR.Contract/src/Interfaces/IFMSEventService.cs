/*
 * WCF contract with a single awaitable operation that reports its outcome as a bool.
 */
using System.ServiceModel;
using System.Threading.Tasks;

namespace RALVIDOR.Contract.Interfaces
{
    [ServiceContract]
    public interface IFMSEventService
    {
        [OperationContract] Task<bool> UpdateMatchStatus();
    }
}
