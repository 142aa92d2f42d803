/*
 * Holds the network diagnostics for a settings tab: the router, smart router, access point and
 * this computer's Windows network settings are each stored in a property, and the setters that
 * check their input raise bound warning flags and show warning message boxes. The four buttons
 * only ask ISettingsController to fetch a status; the controller calls return nothing here, and
 * the shown values change only when the status properties are assigned. The router and smart
 * router setters run the same cross-check against the other's last stored status, so whichever
 * arrives second makes the real comparison. TabActivated clears the router warnings before a new
 * round.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Input;

using RALVIDOR.Contract;
using RALVIDOR.Settings.Module.Interfaces;

using RALVIDOR.Contract.Interfaces;

using Prism.Commands;
using Prism.Mvvm;

using Microsoft.Extensions.Logging;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Settings.Module.ViewModels
{
    public class NetworkStatusViewModel : BindableBase
    {
        /// <summary>
        /// Backs Smartrouter_resultsSet; it becomes true the first time a smart router status is
        /// assigned, and nothing in this class sets it back to false.
        /// </summary>
        bool smartrouter_resultsSet = false;

        bool googleDnsBlocked = false;
        ISettingsController controller;
        IMessageBoxService messageBox;
        ILogger logger;
        /// <summary>
        /// Stores the injected services and wires each button to its controller call. The
        /// can-execute checks for the router, smart router and access point buttons return false,
        /// so only the Windows config button is enabled.
        /// </summary>
        public NetworkStatusViewModel(ISettingsController controllerParam, IMessageBoxService messageBoxParam, ILogger<NetworkStatusViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.messageBox = messageBoxParam;
            this.logger = loggerParam;

            // Init the Get Config Buttons
            this.OnGetRouterConfigButton = new DelegateCommand(onGetRouterConfigButton, CanGetRouterSettings);
            this.OnGetWindowsConfigButton = new DelegateCommand(onGetWindowsConfigButton, CanGetWindowsSettings);
            this.OnGetSmartRouterConfigButton = new DelegateCommand(onGetSmartRouterConfigButton, CanGetSmartRouterSettings);
            this.OnGetAccessPointConfigButton = new DelegateCommand(onGetApConfigButton, CanGetApSettings);


        }
        /// <summary>
        /// Clears the three router warning flags so a new pass starts clean; they come back only
        /// when the router or smart router status is assigned again. WindowsConfigIpWarning is left
        /// as is and is recomputed only when WindowsNetStatus is next assigned.
        /// </summary>
        public void TabActivated()
        {
            this.RouterSmartInternetIpWarning = false;
            this.RouterInternalInternetIpWarning = false;
            this.RouterSmartLanIpWarning = false;

        }
        /// <summary>
        /// The button to get windows config from the system
        /// is clicked.
        /// </summary>
        public ICommand OnGetWindowsConfigButton { get; private set; }
        public ICommand OnGetRouterConfigButton { get; private set; }
        public ICommand OnGetSmartRouterConfigButton { get; private set; }
        public ICommand OnGetAccessPointConfigButton { get; private set; }





        // Compares the host IP with the Smartrouter Internal IP
        // and verifies they are OK
        private static bool CheckSmartRouterIpAddressIsValid(RouterStatus routerStatus, SmartRouterStatus smartRouterStatus)
        {
            // Missing data counts as valid: when either status has not arrived yet there is
            // nothing to compare, so no warning is raised. Callers pass the stored status for the
            // other side, which stays null until it is first assigned.
            if (routerStatus == null || smartRouterStatus == null)
            {
                return true;
            }

            // Masks are compared as trimmed text, so surrounding spaces are ignored but the same
            // mask written another way does not match. Both masks and the smart router's Internal
            // section must be non-null here.
            if (routerStatus.InternetIPMask.Trim() != smartRouterStatus.Internal.NetMask.Trim()) { return false; }
            
            // An address that does not parse is treated as valid rather than flagged, so blank or
            // malformed text never produces this warning.
            if (!IPAddress.TryParse(routerStatus.InternetIPAddress, out var routerIp)) { return true; }
            if (!IPAddress.TryParse(smartRouterStatus.Internal.IPAddress, out var smartRouterIp)) { return true; }
            var routerIpBytes = routerIp.GetAddressBytes();
            var smartRouterIpBytes = smartRouterIp.GetAddressBytes();
            // The router's Internet-side address and the smart router's internal address must
            // differ; an exact byte match is reported as invalid.
            if (routerIpBytes.SequenceEqual(smartRouterIpBytes))
            {
                return false;
            }
            var match = 0;
            for (var i = 0; i < 3; i++)
            {
                if (routerIpBytes[i] == smartRouterIpBytes[i]) { match++; }
            }
            // No common octet among the first three means the addresses are unrelated, which is
            // invalid whatever the class.
            if (match == 0) { return false; }
            // match == number of significant IP address parts to compare
            // Class A = 1,  B = 2,  C = 3
            var firstByte = routerIpBytes[0];
            // Examples
            // 64.128.128.1   < 128 Class A
            // 130.64.20.1   < 191 Class B
            // 198.130.130.1   >= 192  < 224 Class C
            if (firstByte < 128) { return match >= 1; }
            if (firstByte < 192) { return match >= 2; }
            return match >= 3;
        }
        void onGetSmartRouterConfigButton()
        {

            // Only asks the controller to fetch; CanGetSmartRouterSettings keeps the bound button
            // disabled.
            this.controller.GetSmartRouterStatus();
        }
        /// <summary>
        /// The button to get windows config info from
        /// the system was clicked.
        /// </summary>
        void onGetWindowsConfigButton()
        {
            this.controller.GetWinNetStatus();
        }
        void onGetRouterConfigButton()
        {
            this.controller.GetRouterStatus();
        }
        void onGetApConfigButton()
        {
            this.controller.GetAccessPointStatus();
        }

        /// <summary>
        /// This contains the values that were retrieved
        /// from the smart router via SNMP
        /// </summary>
        public SmartRouterStatus SmartRouterStatus
        {
            get { return this.smartRouterStatus; }
            set
            {
                // Upper-cases the external MAC on the incoming object before storing it, so the
                // stored and shown value is already normalized. The setter reads value's members
                // without a null check, so value must not be null.
                if (value.External != null) { value.External.MAC = value.External.MAC.ToUpper(); }
                SetProperty(ref this.smartRouterStatus, value);
                // Set on every assignment, even when the checks below raise warnings.
                Smartrouter_resultsSet = true;
                // If the IP address for the external link is null
                // DHCP server is not connected. This is a fatal error.
                bool smartRouterInternetIpWarning = false;
                // A blank external address raises the internet warning; a missing External section
                // skips this check.
                if (value.External != null && string.IsNullOrWhiteSpace(value.External.IPAddress))
                {
                    smartRouterInternetIpWarning = true;
                    this.messageBox.ShowWarning("Unable to obtain IP Address from Venue. Please contact SELVIBEX Engineering for assistance.", System.Windows.MessageBoxButton.OK);
                }

                // Check for the internal ip address being in the provide a forbidden space
                if (value.Internal != null && value.Internal.IPAddress.StartsWith("10."))
                {
                    smartRouterInternetIpWarning = true;
                    this.messageBox.ShowWarning("The Internet address being distributed overlaps with the field network addresses. Please contact SELVIBEX Engineering for assistance before running any matches.", System.Windows.MessageBoxButton.OK);
                }

                // Check to see if IP addresses are valid
                if (!CheckSmartRouterIpAddressIsValid(RouterStatus, value))
                {
                    // Only ever set to true here; TabActivated clears it, so the warning stays up
                    // across later valid results until the tab is activated again.
                    this.RouterSmartLanIpWarning = true;
                    this.messageBox.ShowWarning("Internal LAN and Internet IP addresses are not valid.  Please contact SELVIBEX Engineering for assistance", System.Windows.MessageBoxButton.OK);
                }


                // Assigned once after both checks, so either failure leaves the flag true and a
                // passing result clears an earlier warning.
                this.RouterSmartInternetIpWarning = smartRouterInternetIpWarning;

                // Only the exact lowercase text "down" counts as a dead link; any other value, or
                // no Venue section, marks the link up.
                if (value.Venue != null && value.Venue.Link == "down")
                {
                    this.RouterSmartInternetVenueLinkUp = false;
                    this.messageBox.ShowWarning("Link to Venue is down. Please contact SELVIBEX Engineering for assistance.", System.Windows.MessageBoxButton.OK);
                    // Returning here skips the firewall update, so Firewall_open_string and
                    // Firewall_closed_string keep what they showed before.
                    return;
                }
                else
                {
                    this.RouterSmartInternetVenueLinkUp = true;
                }

                // "None" is shown when there is no Firewall section or when the matching list is
                // empty.
                string open_ports_string = "None";
                string closed_ports_string = "None";


                if (value.Firewall != null)
                {
                    // Both port lists must be non-null when Firewall is present. Example: open
                    // ports 80 and 443 are joined into "80,443".
                    int[] openPorts = value.Firewall.Open_Ports.ToArray();
                    if (openPorts.Length > 0)
                    {
                        open_ports_string = string.Join(",", openPorts);
                    }

                    int[] closedPorts = value.Firewall.Closed_Ports.ToArray();
                    if (closedPorts.Length > 0)
                    {
                        closed_ports_string = string.Join(",", closedPorts);
                    }

                    // Port 53 in the closed list only shows a message; no property is changed.
                    if (closedPorts.Contains(53))
                    {
                        // Googles port is closed.
                        this.messageBox.ShowWarning("Google DNS is blocked. Please contact SELVIBEX Engineering for assistance.", System.Windows.MessageBoxButton.OK);
                    }
                }

                Firewall_open_string = open_ports_string;
                Firewall_closed_string = closed_ports_string;
            }
        }

        /// <summary>
        /// This contains the Router information retrieved via SNMP
        /// </summary>
        public RouterStatus RouterStatus
        {
            get { return this.routerStatus; }
            set
            {
                // Stored before the checks, so the new status is kept and shown even when warnings
                // follow. value and its InternetIPAddress must be non-null.
                this.SetProperty(ref this.routerStatus, value);

                // Check to see if router is externally exposed to Venue.
                // InternetIPAddress = interface with NAT translation
                if (value.InternetIPAddress.StartsWith("10."))
                {
                    this.RouterInternalInternetIpWarning = true;
                    this.messageBox.ShowWarning("The external Internet address detected overlaps with the field network addresses. Please contact SELVIBEX Engineering for assistance before running any matches.", System.Windows.MessageBoxButton.OK);
                }
                else { this.RouterInternalInternetIpWarning = false; }

                // Same cross-check as in the smart router setter, against the stored smart router
                // status; if none has arrived yet the check passes. As there, a failure sets
                // RouterSmartLanIpWarning and a pass does not clear it.
                if (!CheckSmartRouterIpAddressIsValid(value, this.SmartRouterStatus))
                {
                    this.RouterSmartLanIpWarning = true;
                    this.messageBox.ShowWarning("Internal LAN and Internet IP addresses are not valid.  Please contact SELVIBEX Engineering for assistance", System.Windows.MessageBoxButton.OK);
                }
            }
        }

        public AccessPointStatus AccessPointStatus
        {
            get { return this.accessPointStatus; }
            set
            {
                this.SetProperty(ref this.accessPointStatus, value);
            }
        }

        /// <summary>
        /// Nullable so that no test group can be selected; the setter only stores and notifies.
        /// </summary>
        public TestRobotsGroupType? APTestGroup
        {
            get { return this.apTestGroup; }
            set
            {
                this.SetProperty(ref this.apTestGroup, value);
            }
        }

        /// <summary>
        /// This contains the windows internet config (from this computer)
        /// </summary>
        public InternetConfig WindowsNetStatus
        {
            get { return this.winNetConfig; }
            set
            {
                // value and its StaticIP must be non-null. IPAddress.Equals compares the address
                // bytes, so a StaticIP parsed from the same text matches, and the tooltip is then
                // cleared to empty.
                this.SetProperty(ref this.winNetConfig, value);

                // Check to see if the RALVIDOR Static IP is the correct value
                if (!value.StaticIP.Equals(IPAddress.Parse("10.0.100.5")))
                {
                    this.WindowsConfigIpWarning = true;
                    this.WindowsConfigIpWarningTooltip = "Warning: Incorrect RALVIDOR IP Configuration";
                }
                else
                {
                    this.WindowsConfigIpWarning = false;
                    this.WindowsConfigIpWarningTooltip = string.Empty;
                }
            }
        }
        #region AutoProps
        public bool Smartrouter_resultsSet
        {
            get { return smartrouter_resultsSet; }
            set { SetProperty(ref smartrouter_resultsSet, value); }
        }

        public bool RouterSmartInternetIpWarning
        {
            get { return this.routerSmartInternetIpWarning; }
            set { SetProperty(ref this.routerSmartInternetIpWarning, value); }
        }
        public bool RouterSmartLanIpWarning
        {
            get { return this.routerSmartLanIpWarning; }
            set { SetProperty(ref this.routerSmartLanIpWarning, value); }
        }
        public bool RouterSmartInternetVenueLinkUp
        {
            get { return this.routerSmartInternetVenueLinkUp; }
            set { SetProperty(ref this.routerSmartInternetVenueLinkUp, value); }
        }
        public bool RouterInternalInternetIpWarning
        {
            get { return this.routerInternalInternetIpWarning; }
            set { SetProperty(ref this.routerInternalInternetIpWarning, value); }
        }

        public bool WindowsConfigIpWarning
        {
            get { return this.windowsConfigIpWarning; }
            set { SetProperty(ref this.windowsConfigIpWarning, value); }
        }

        public string WindowsConfigIpWarningTooltip
        {
            get { return this.windowsConfigIpWarningTooltip; }
            set { SetProperty(ref this.windowsConfigIpWarningTooltip, value); }
        }
        public string WindowsConfigMac
        {
            get { return windowsConfigMac; }
            set { SetProperty(ref this.windowsConfigMac, value); }
        }

        public bool GoogleDnsBlocked
        {
            get { return googleDnsBlocked; }
            set { SetProperty(ref this.googleDnsBlocked, value); }
        }
        string firewall_open_string = string.Empty;
        public string Firewall_open_string
        {
            get { return firewall_open_string; }
            set { SetProperty(ref this.firewall_open_string, value); }
        }
        string firewall_closed_string = string.Empty;
        public string Firewall_closed_string
        {
            get { return firewall_closed_string; }
            set { SetProperty(ref this.firewall_closed_string, value); }
        }
        #endregion AutoProps


        #region UI button permissions
        private bool CanGetSmartRouterSettings()
        {
            return false; //We can't check for admin permissions in FTAA, so we must always disable this.
        }

        private bool CanGetRouterSettings()
        {
            return false; //We can't check for admin permissions in FTAA, so we must always disable this.
        }

        private bool CanGetApSettings()
        {
            return false; //We can't check for admin permissions in FTAA, so we must always disable this.
        }

        /// <summary>
        /// The only button left enabled; fetching this computer's own settings has no gate.
        /// </summary>
        private bool CanGetWindowsSettings()
        {
            return true;
        }
        #endregion UI button permissions

        bool windowsConfigIpWarning;
        string windowsConfigIpWarningTooltip;
        string windowsConfigMac = null;
        /// <summary>
        /// Read by both the router and smart router setters for the cross-check; null until first
        /// assigned, which makes the check pass.
        /// </summary>
        RouterStatus routerStatus;
        SmartRouterStatus smartRouterStatus;
        bool routerInternalInternetIpWarning = false;
        bool routerSmartInternetIpWarning = false;
        bool routerSmartLanIpWarning = false;
        /// <summary>
        /// False until the first smart router status is assigned, so the link shows as down before
        /// any result arrives.
        /// </summary>
        bool routerSmartInternetVenueLinkUp = false;
        AccessPointStatus accessPointStatus;
        TestRobotsGroupType? apTestGroup;
        InternetConfig winNetConfig;
    }
}
