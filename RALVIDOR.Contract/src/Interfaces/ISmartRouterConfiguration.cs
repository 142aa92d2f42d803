/*
 * Reads the smart router status, reboots it, and sets its external access either by DHCP or by
 * static addressing. Every call except Reboot returns a SmartRouterStatus; Reboot returns a bool.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface ISmartRouterConfiguration
    {
        SmartRouterStatus GetSRConfig();

        bool Reboot();

        SmartRouterStatus SetExternalAccessAsDHCP(bool vpnEnabled, string vpnProfile);

        SmartRouterStatus SetExternalAccessNoDHCP(string ip, string submask, string firstNameServer, string secondNameServer, string gateway, bool vpnEnabled, string vpnProfile);
    }
}
