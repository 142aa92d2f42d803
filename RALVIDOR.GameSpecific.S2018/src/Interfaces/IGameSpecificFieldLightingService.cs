/*
 * Service contract for setting field lights: a VaultStateType for each of the three vaults of each
 * alliance, and a PlateLightType for the near and far side of both switches and the scale. Every
 * property is set-only and each setter is a service operation, so clients can push states but not
 * read them back.
 */
using System.ServiceModel;
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    /// <summary>
    /// ServiceContract exposes this interface through WCF, and only members marked
    /// OperationContract become operations.
    /// </summary>
    [ServiceContract]
    public interface IGameSpecificFieldLightingService
    {
        //RED

        //FORCE
        VaultStateType RedForceVault
        {
            [OperationContract]
            set;
        }

        //LEVITATE
        VaultStateType RedLevitateVault
        {
            [OperationContract]
            set;
        }

        //BOOST
        VaultStateType RedBoostVault
        {
            [OperationContract]
            set;
        }



        //BLUE

        //FORCE
        VaultStateType BlueForceVault {
            [OperationContract]
            set;
            }

        //LEVITATE
        VaultStateType BlueLevitateVault
        {
            [OperationContract]
            set;
        }

        //BOOST
        VaultStateType BlueBoostVault
        {
            [OperationContract]
            set;
        }



        //SWITCHES AND SCALE
        PlateLightType LeftSwitchFar
        {
            [OperationContract] set;
        }

        PlateLightType LeftSwitchNear
        {
            [OperationContract]
            set; 
        }
        PlateLightType RightSwitchFar
        {
            [OperationContract]
            set;
        }
        PlateLightType RightSwitchNear
        {
            [OperationContract]
            set;
        }
        PlateLightType ScaleFar
        {
            [OperationContract]
            set;
        }
        PlateLightType ScaleNear
        {
            [OperationContract]
            set;
        }
    }
}
