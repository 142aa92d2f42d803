/*
 * WCF contract that starts and stops monitoring and assigns driver station configurations.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Declaring DriverStationConfig as a known type lets that concrete class be serialized where
    /// SetDriverStations only declares IDriverStationConfig.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(DriverStationConfig))]
    public interface IFieldNetworkService
    {
        [OperationContract]
        Task StartMonitor();

        [OperationContract]
        Task StopMonitor();

        [OperationContract]
        Task SetDriverStations(IEnumerable<IDriverStationConfig> stations);
    }
}
