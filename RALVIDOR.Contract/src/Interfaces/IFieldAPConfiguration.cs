/*
 * Configures the field access point: the channel and 2.4 GHz Wi-Fi setters and GetAPConfig return
 * an AccessPointStatus, while ClearAPConfigurations and SetAPConfiguration return nothing.
 */
using System.ServiceModel;

using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFieldAPConfiguration
    {
        AccessPointStatus SetAPChannel_24GHz(AccessPointChannelsType_24GHz channel);

        AccessPointStatus SetAPChannel_5GHz(AccessPointChannelsType_5GHz channel, AccessPointFrequenciesType_5GHz frequency, AccessPointMinRates minRate);

        AccessPointStatus SetAPFieldWifi_2pt4GHz_Disabled();

        AccessPointStatus SetAPFieldWifi_2pt4GHz_Enabled(string SSID, string wpa_key);

        AccessPointStatus GetAPConfig();

        void ClearAPConfigurations();

        /// <summary>
        /// Applies one driver station configuration together with a VLAN number.
        /// </summary>
        void SetAPConfiguration(IDriverStationConfig configParam, int vlanParam);
    }
}
