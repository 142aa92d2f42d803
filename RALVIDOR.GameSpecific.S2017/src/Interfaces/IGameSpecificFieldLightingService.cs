/*
 * WCF contract of write-only properties; the OperationContract on each setter makes every
 * assignment a service call that sets one alliance's steam flow lighting or steam pressure.
 */
using System.ServiceModel;
using RALVIDOR.GameSpecific.S2017.Enums;

namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    [ServiceContract]
    public interface IGameSpecificFieldLightingService
    {
        #region Properties

        SteamFlowLightingType RedSteamFlowLighting { [OperationContract] set; }

        int RedSteamPressure { [OperationContract] set; }

        SteamFlowLightingType BlueSteamFlowLighting { [OperationContract] set; }

        int BlueSteamPressure { [OperationContract] set; }

        #endregion Properties
    }
}
