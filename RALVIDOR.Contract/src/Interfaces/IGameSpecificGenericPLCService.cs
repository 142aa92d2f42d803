/*
 * Declares a WCF service contract with an arena reset operation and a read-only result property
 * whose getter is also exposed as an operation.
 */
using System.ServiceModel;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.Interfaces
{
    [System.ServiceModel.ServiceContract()]
    public interface IGameSpecificGenericPLCService
    {
        [OperationContract]
        void ResetArena(bool nextRandomParam);
        ResetArenaResults ResetArenaResult { [OperationContract] get; }

    }
}
