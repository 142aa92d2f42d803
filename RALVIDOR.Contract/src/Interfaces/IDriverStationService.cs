/*
 * WCF service contract for driver stations. It covers match segment start and stop, match data
 * saving, pushing station configuration, and per-station EStop and bypass updates.
 */
using System;
using System.ServiceModel;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// ServiceKnownType lets the serializer accept DriverStationConfig instances in the
    /// interface-typed DriverStations array, which it could not resolve from IDriverStationConfig
    /// alone.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(DriverStationConfig))]
    public interface IDriverStationService
    {
        [OperationContract]
        void SendClearedGameSpecificData();

        [OperationContract]
        void MatchSegmentStart(bool autoParam);

        [OperationContract]
        void MatchSegmentStop();

        [OperationContract]
        void SaveMatchData(Guid matchIdParam);


        /// <summary>
        /// Only the setter carries OperationContract, so clients can push the station array but
        /// cannot read it back through this contract.
        /// </summary>
        IDriverStationConfig[] DriverStations
        {
            [OperationContract]
            set;
        }

        [OperationContract]
        void SetEStopHasBeenPressed(AllianceType alliance, StationType station);

        [OperationContract]
        void SetIsBypassed(AllianceType alliance, StationType station, bool newValue);
    }
}
