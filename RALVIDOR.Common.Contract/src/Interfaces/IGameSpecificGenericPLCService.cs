/*
 * WCF contract with a reset-arena operation and a separate getter operation for the
 * ResetArenaResults value.
 */
using System.ServiceModel;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Contract.Interfaces
{
    [ServiceContract]
    public interface IGameSpecificGenericPLCService
    {
        [OperationContract]
        void ResetArena();

        ResetArenaResults ResetArenaResult { [OperationContract] get; }
    }


}
