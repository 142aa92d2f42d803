/*
 * Declares the WCF contract that clients use to drive field network hardware: an external smart
 * router, an internal router, the score switch, the field access point, team network ports and
 * participant DHCP scopes. Every operation returns a Task, so callers await each remote call.
 * Calls that report state return a router, switch or access point status object. The contract
 * extends IDisposable, so whatever holds it can be disposed.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// ServiceKnownType lets the data contract serializer accept these concrete types where the
    /// contract declares an interface, base type or object, such as the IDriverStationConfig
    /// parameters below.
    /// </summary>
    [ServiceContract, ServiceKnownType(typeof(DriverStationConfig)), ServiceKnownType(typeof(ScoreSwitchStatus)), ServiceKnownType(typeof(ScoreSwitchStatus_Interface)), ServiceKnownType(typeof(List<ScoreSwitchStatus_Interface>))]
    public interface INetworkConfigService : IDisposable
    {
        [OperationContract]
        Task<SmartRouterStatus> SmartRouter_GetRouterConfig();

        [OperationContract]
        Task<bool> SmartRouter_Reboot();

        [OperationContract]
        Task<SmartRouterStatus> SmartRouter_SetExternalAccessAsDHCP(bool vpnEnabled, string vpnProfile);

        /// <summary>
        /// Static-address counterpart to the DHCP call above. All five addresses travel as plain
        /// strings, along with the same VPN flag and profile.
        /// </summary>
        [OperationContract]
        Task<SmartRouterStatus> SmartRouter_SetExternalAccessNoDHCP
        (
            string ip,
            string submask,
            string firstNameServer,
            string secondNameServer,
            string gateway,
            bool vpnEnabled,
            string vpnProfile
        );





        /// <summary>
        /// Operations without the SmartRouter_ prefix report a RouterStatus and take no VPN
        /// arguments.
        /// </summary>
        [OperationContract]
        Task<RouterStatus> SetExternalAccessAsDHCP();

        [OperationContract]
        Task<RouterStatus> SetExternalAccessNoDHCP(string ip, string submask, string firstNameServer, string secondNameServer, string gateway);

        [OperationContract]
        Task<RouterStatus> GetRouterConfig();

        [OperationContract]
        Task ClearRouterConfigurations();

        [OperationContract]
        Task SetRouterConfiguration(IDriverStationConfig configParam);





        [OperationContract]
        Task<ScoreSwitchStatus> GetScoreSwitchStatusAllInterfaces
        (
            CancellationToken? cancellationToken = null
        );

        [OperationContract]
        Task<ScoreSwitchStatus> ResetScoreSwitchInterface
        (
            string interfaceIdentifier
        );





        [OperationContract]
        Task<AccessPointStatus> SetAPChannel_24GHz(Base.Enums.AccessPointChannelsType_24GHz channel);

        [OperationContract]
        Task<AccessPointStatus> SetAPChannel_5GHz(Base.Enums.AccessPointChannelsType_5GHz channel, Base.Enums.AccessPointFrequenciesType_5GHz frequency, Base.Enums.AccessPointMinRates minRate);

        /// <summary>
        /// The two Enabled overloads below share one method name, so each gets an explicit
        /// OperationContract Name, because WCF needs operation names to be unique within a
        /// contract.
        /// </summary>
        [OperationContract]
        Task<AccessPointStatus> SetAPFieldWifi_2pt4GHz_Disabled();



        /// <summary>
        /// Uses the password we assign by default when the main computer first boots.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Name = "TwoPt4GHz_Default")]
        Task<AccessPointStatus> SetAPFieldWifi_2pt4GHz_Enabled();


        /// <summary>
        /// Uses the specific password provided in the settings.
        /// </summary>
        /// <param name="SSID"></param>
        /// <param name="wpa_key"></param>
        /// <returns></returns>
        [OperationContract(Name = "TwoPt4GHz_Custom")]
        Task<AccessPointStatus> SetAPFieldWifi_2pt4GHz_Enabled(string SSID, string wpa_key);

        [OperationContract]
        Task<AccessPointStatus> GetAPConfig();

        [OperationContract]
        Task ClearAPConfigurations();

        [OperationContract]
        Task SetAPConfiguration(IDriverStationConfig configParam);





        [OperationContract]
        Task DisableTeamNetworkPorts();

        [OperationContract]
        Task EnableTeamNetworkPorts();

        [OperationContract]
        Task CreateParticipantDHCPScopes();

        [OperationContract]
        Task CreateParticipantDHCPScope(int teamNmberParam);
    }
}
