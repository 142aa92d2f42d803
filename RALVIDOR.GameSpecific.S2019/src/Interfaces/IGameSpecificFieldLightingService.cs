/*
 * Set-only rocket light outputs, one for each alliance's near and far rocket; with no getters, the
 * light state can be written through this contract but not read.
 */
using System.ServiceModel;
using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    [ServiceContract]
    public interface IGameSpecificFieldLightingService
    {
        RocketLightType RocketRedNear { [OperationContract]set; }
        RocketLightType RocketBlueNear { [OperationContract]set; }
        RocketLightType RocketRedFar { [OperationContract]set; }
        RocketLightType RocketBlueFar { [OperationContract]set; }
    }
}
