/*
 * WCF contract for a timer. Initialize sets a length in seconds and three optional ushort warning
 * values, Start and Stop control the timer, and TimeLeft reads a ushort.
 */
using System;
using System.ServiceModel;

namespace RALVIDOR.Contract.Interfaces
{
    [ServiceContract()]
    public interface IMatchTimerService : IDisposable
    {
        [OperationContract()]
        void Stop();

        [OperationContract()]
        void Start();

        [OperationContract()]
        void Initialize(ushort seconds, ushort? warning1Param, ushort? warning2Param, ushort? timeoutWarning1Param);

        /// <summary>
        /// The amount of time left
        /// </summary>
        ushort TimeLeft { [OperationContract()] get; }
    }
}
