/*
 * Backs a network settings screen. It holds editable settings for a smart router, an internal
 * router, access point channels and a field Wi-Fi network, checks them as they are typed, and
 * passes them to the injected ISettingsController. Each property setter stores its value through
 * SetProperty, reruns the validator for that field, and calls RaiseCanExecuteChanged on the
 * related command so bound buttons requery. A validator writes a matching *_Valid flag and, for
 * Wi-Fi, a tooltip. Command handlers recheck their Can* method, may ask the controller for
 * authorization or the user for confirmation, and then call the matching controller setter or show
 * an error. Turning on DHCP, turning on Wi-Fi defaults or disabling Wi-Fi clears the dependent
 * text fields, and each clear triggers that field's own validation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using RALVIDOR.Settings.Module.Interfaces;
using RALVIDOR.Common.Base;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Settings.Module.ViewModels
{
    /// <summary>
    /// Validation state is kept in pairs: each *_Config string has a *_Valid bool written by a
    /// validate_* method, so a view bound to the flag sees it change right after the text changes.
    /// </summary>
    public class NetworkConfigViewModel : BindableBase
    {
        //Defaults restrictions on Field WiFi parameters, which can be overriden by passing false to FieldWifi_UseDefaults
        private const int FieldWifiMinimumSSIDLength = 6;
        private const int FieldWifiMaximumSSIDLength = 32;
        private const int FieldWifiMinimumWPALength = 8;
        private const int FieldWifiMaximumWPALength = 63;
        /// <summary>
        /// These characters are rejected anywhere in the SSID or the WPA key: space, plus, closing
        /// bracket, slash, backslash and double quote. The array order is also the order in which
        /// the tooltip lists them.
        /// </summary>
        private static readonly char[] FieldWifiRestrictedCharacters = " +]/\\\"".ToCharArray();
        /// <summary>
        /// These are checked against the first SSID character only; they may still appear later in
        /// the SSID.
        /// </summary>
        private static readonly char[] FieldWifiSSIDFirstCharacterRestrictedCharacters = "!#;".ToCharArray();
        private bool loadingValues = false;

        /// <summary>
        /// All reads and writes of router, access point and PLC settings in this class go through
        /// this controller.
        /// </summary>
        private readonly ISettingsController controller;
        private readonly IMessageBoxService messageBox;
        private readonly ILogger logger;

        #region Commands

        /// <summary>
        /// The commands are exposed as ICommand over the DelegateCommand fields, which lets the
        /// setters call RaiseCanExecuteChanged on the concrete type.
        /// </summary>
        public System.Windows.Input.ICommand OnResetWinConfigButton { get { return this.onResetWinNet; } }
        public System.Windows.Input.ICommand OnSetSmartRouterConfigButton { get { return this.onSetSmartRouter; } }
        public System.Windows.Input.ICommand OnRebootSmartRouterButton { get { return this.onRebootSmartRouter; } }
        public System.Windows.Input.ICommand OnSetInternalRouterConfigButton { get { return this.onSetInternalRouter; } }
        public System.Windows.Input.ICommand OnSetAccessPointChannelButton_24GHz { get { return this.onSetApChannel_24GHz; } }
        public System.Windows.Input.ICommand OnSetAccessPointChannelButton_5GHz { get { return this.onSetApChannel_5GHz; } }
        public System.Windows.Input.ICommand OnApEnabledStatusChanged { get; private set; }
        public System.Windows.Input.ICommand OnSetAccessPointWifiConfigButton { get { return this.onSetApFieldWifi; } }

        private DelegateCommand onResetWinNet;
        private DelegateCommand onSetSmartRouter;
        private DelegateCommand onRebootSmartRouter;
        private DelegateCommand onSetInternalRouter;
        private DelegateCommand onSetApChannel_24GHz;
        private DelegateCommand onSetApChannel_5GHz;
        private DelegateCommand onSetApFieldWifi;

        #endregion

        #region Constructor
        /// <summary>
        /// Each DelegateCommand pairs a click handler with a Can* predicate, and the predicate is
        /// asked again whenever a setter raises RaiseCanExecuteChanged on that command. The PLC
        /// command is stored in its own field, declared in the PLC region.
        /// </summary>
        public NetworkConfigViewModel(ISettingsController controllerParam, IMessageBoxService messageBoxParam, ILogger<NetworkConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.messageBox = messageBoxParam;
            this.logger = loggerParam;

            this.onSetSmartRouter = new DelegateCommand(onSetSmartRouterConfigButton, CanSetSmartRouter);
            this.onRebootSmartRouter = new DelegateCommand(onRebootSmartRouterButton, CanRebootSmartRouter);
            this.onResetWinNet = new DelegateCommand(onResetWinConfigButton, CanResetWinNet);
            this.onSetInternalRouter = new DelegateCommand(onSetInternalRouterConfigButton, CanSetInternalRouter);
            this.onSetApChannel_24GHz = new DelegateCommand(onSetApChannelConfigButton_24GHz, CanSetApChannel_24GHz);
            this.onSetApChannel_5GHz = new DelegateCommand(onSetApChannelConfigButton_5GHz, CanSetApChannel_5GHz);
            this.onSetApFieldWifi = new DelegateCommand(onSetApFieldWifiConfigButton, CanSetApFieldWifi);

            OnSetPLCProtocolCommand = new DelegateCommand(onSetPLCProtocolCommand, CanSetPLCProtocol);
        }
        #endregion

        /// <summary>
        /// Runs when the tab is shown. Clearing the WPA key through its property reruns key
        /// validation and requeries the Wi-Fi command, so a key typed on an earlier visit is not
        /// kept. Reloading the PLC protocol from the controller makes the selection match the
        /// stored value.
        /// </summary>
        public void TabActivated()
        {
            FieldWifi_WPAKey = null;
            PLCInterfaceType = controller.GetPLCProtocol();
        }

        public bool LoadingValues
        {
            get => loadingValues;
            set => SetProperty(ref loadingValues, value);
        }

        #region Validation Methods
        /// <summary>
        /// Every router validator follows one rule. With DHCP on, the field counts as valid
        /// whatever it holds; with DHCP off, the text must pass valid_ip_address. Because the DHCP
        /// flag is read from the property, a DHCP setter must store its own value before calling
        /// these.
        /// </summary>
        private void validate_smartRouter_ip()
        {
            SmartRouter_IP_Valid = (SmartRouter_UseDhcp || valid_ip_address(SmartRouter_IP_Config));
        }
        private void validate_smartRouter_subnet()
        {
            SmartRouter_Subnet_Valid = (SmartRouter_UseDhcp || valid_ip_address(SmartRouter_Subnet_Config));
        }
        private void validate_smartRouter_gateway()
        {
            SmartRouter_Gateway_Valid = (SmartRouter_UseDhcp || valid_ip_address(SmartRouter_Gateway_Config));
        }
        private void validate_smartRouter_ns1()
        {
            SmartRouter_NS1_Valid = (SmartRouter_UseDhcp || valid_ip_address(SmartRouter_NS1_Config));
        }
        private void validate_smartRouter_ns2()
        {
            SmartRouter_NS2_Valid = (SmartRouter_UseDhcp || valid_ip_address(SmartRouter_NS2_Config));
        }
        private void validate_internalRouter_ip()
        {
            InternalRouter_IP_Valid = (InternalRouter_UseDhcp || valid_ip_address(InternalRouter_IP_Config));
        }
        private void validate_internalRouter_subnet()
        {
            InternalRouter_Subnet_Valid = (InternalRouter_UseDhcp || valid_ip_address(InternalRouter_Subnet_Config));
        }
        private void validate_internalRouter_gateway()
        {
            InternalRouter_Gateway_Valid = (InternalRouter_UseDhcp || valid_ip_address(InternalRouter_Gateway_Config));
        }
        private void validate_internalRouter_ns1()
        {
            InternalRouter_NS1_Valid = (InternalRouter_UseDhcp || valid_ip_address(InternalRouter_NS1_Config));
        }
        private void validate_internalRouter_ns2()
        {
            InternalRouter_NS2_Valid = (InternalRouter_UseDhcp || valid_ip_address(InternalRouter_NS2_Config));
        }

        private bool valid_ip_address(string rawIP)
        {
            System.Net.IPAddress ipAddress;
            if (System.Net.IPAddress.TryParse(rawIP, out ipAddress))
            {
                var address_family = ipAddress.AddressFamily;
                //Only accept IPV4 for now
                if (address_family == AddressFamily.InterNetwork || address_family == AddressFamily.InterNetworkV6)
                {
                    //Lock this down to NOT allow IPV6 for now...
                    if (rawIP.Where(c => c == '.').Count() != 3)
                    {
                        return false;
                    }

                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// The text boxes are editable only when Wi-Fi is enabled and custom values are chosen.
        /// Both setters that change either input call this before revalidating.
        /// </summary>
        private void check_fieldWifi_textboxes_status()
        {
            if (this.FieldWifi_Enabled == FieldWifiEnabledEnum.Enabled && FieldWifi_UseDefaults == false)
            {
                FieldWifi_Textboxes_Enabled = true;
            }
            else
            {
                FieldWifi_Textboxes_Enabled = false;
            }
        }
        /// <summary>
        /// Writes FieldWifi_SSID_Valid and, on failure, a tooltip naming the first rule broken; the
        /// checks stop at the first failure. Only enabled Wi-Fi with custom values is checked at
        /// all. With defaults or disabled Wi-Fi the SSID counts as valid.
        /// </summary>
        private void validate_fieldWifi_ssid()
        {
            //Skip this validation if UseDefaults or Disabled is set, it doesn't matter
            if (this.FieldWifi_Enabled == FieldWifiEnabledEnum.Enabled)
            {
                if (FieldWifi_UseDefaults == false)
                {
                    // The length check runs first so that the later Substring(0, 1) never sees an
                    // empty string; null and empty SSIDs fail here.
                    if (string.IsNullOrEmpty(FieldWifi_SSID) || FieldWifi_SSID.Length < FieldWifiMinimumSSIDLength || FieldWifi_SSID.Length > FieldWifiMaximumSSIDLength) { FieldWifi_SSID_Indicator_Tooltip = $"Must be between {FieldWifiMinimumSSIDLength} and {FieldWifiMaximumSSIDLength} characters long"; FieldWifi_SSID_Valid = false; return; }
                    // The tooltip list is rebuilt from the array on each failure, one character
                    // followed by a space per entry.
                    if (FieldWifi_SSID.IndexOfAny(FieldWifiRestrictedCharacters) >= 0) { string rc = ""; foreach (char c in FieldWifiRestrictedCharacters) { rc += $"{c} "; } FieldWifi_SSID_Indicator_Tooltip = $"Cannot contain these characters: (space) {rc}"; FieldWifi_SSID_Valid = false; return; }
                    // Only the first character is tested here: '#office1' fails, while 'office#1'
                    // passes this step.
                    if (FieldWifi_SSID.Substring(0, 1).IndexOfAny(FieldWifiSSIDFirstCharacterRestrictedCharacters) >= 0) { string rc = ""; foreach (char c in FieldWifiSSIDFirstCharacterRestrictedCharacters) { rc += $"{c} "; } FieldWifi_SSID_Indicator_Tooltip = $"First character must not be any of these: {rc}"; FieldWifi_SSID_Valid = false; return; }
                    // Encoding.ASCII turns each non-ASCII character into '?', so the round trip
                    // differs from the input exactly when something non-ASCII is present. For
                    // example 'café-net' comes back as 'caf?-net' and fails.
                    if (Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(FieldWifi_SSID)) != FieldWifi_SSID) { FieldWifi_SSID_Indicator_Tooltip = $"SSID may only contain ASCII characters"; FieldWifi_SSID_Valid = false; return; }

                    // Reached only after all four checks pass.
                    FieldWifi_SSID_Valid = true;
                }
                else
                {
                    FieldWifi_SSID_Valid = true;
                }
            }
            else
            {
                FieldWifi_SSID_Valid = true;
            }
        }
        /// <summary>
        /// Follows the same layout as the SSID validator, with the key's own length range, no
        /// first-character rule, and a final strength rule.
        /// </summary>
        private void validate_fieldWifi_wpaKey()
        {
            //Skip this validation if UseDefaults or Disabled is set, it doesn't matter
            if (this.FieldWifi_Enabled == FieldWifiEnabledEnum.Enabled)
            {
                if (FieldWifi_UseDefaults == false)
                {
                    if (string.IsNullOrEmpty(FieldWifi_WPAKey) || FieldWifi_WPAKey.Length < FieldWifiMinimumWPALength || FieldWifi_WPAKey.Length > FieldWifiMaximumWPALength) { FieldWifi_WPAKey_Indicator_Tooltip = $"Must be between {FieldWifiMinimumWPALength} and {FieldWifiMaximumWPALength} characters long"; FieldWifi_WPAKey_Valid = false; return; }
                    if (FieldWifi_WPAKey.IndexOfAny(FieldWifiRestrictedCharacters) >= 0) { string rc = ""; foreach (char c in FieldWifiRestrictedCharacters) { rc += $"{c} "; } FieldWifi_WPAKey_Indicator_Tooltip = $"Cannot contain these characters: (space) {rc}"; FieldWifi_WPAKey_Valid = false; return; }
                    if (Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(FieldWifi_WPAKey)) != FieldWifi_WPAKey) { FieldWifi_WPAKey_Indicator_Tooltip = $"WPA Key may only contain ASCII characters"; FieldWifi_WPAKey_Valid = false; return; }

                    // Strength requires at least two of three classes: upper-case letters,
                    // lower-case letters and digits. 'abcdefgh' has only lower case and fails,
                    // while 'abcd1234' mixes lower case and digits and passes. Symbols count
                    // toward length but toward no class.
                    bool contains_upper = FieldWifi_WPAKey.Any(char.IsUpper);
                    bool contains_lower = FieldWifi_WPAKey.Any(char.IsLower);
                    bool contains_numbers = FieldWifi_WPAKey.Any(char.IsNumber);

                    if ((contains_upper && contains_lower) || (contains_upper && contains_numbers) || (contains_lower && contains_numbers))
                    {
                        FieldWifi_WPAKey_Valid = true;
                    }
                    else
                    {
                        FieldWifi_WPAKey_Indicator_Tooltip = $"WPA Key is not difficult enough.";
                        FieldWifi_WPAKey_Valid = false;
                    }
                }
                else
                {
                    FieldWifi_WPAKey_Valid = true;
                }
            }
            else
            {
                FieldWifi_WPAKey_Valid = true;
            }
        }
        #endregion

        #region PLC Interface
        /// <summary>
        /// Built anew on every get. Each name of the enum is parsed back to its value, which
        /// becomes the key, with the name as the dictionary value. If two names shared one value,
        /// ToDictionary would throw on the duplicate key.
        /// </summary>
        public Dictionary<PLCInterfaceType, string> PossiblePLCInterfaceTypes
        {
            get
            {
                return Enum.GetNames(typeof(PLCInterfaceType)).Cast<string>().ToDictionary(tsType => (PLCInterfaceType)Enum.Parse(typeof(PLCInterfaceType), tsType));
            }
        }

        private PLCInterfaceType plcInterfaceType;
        public PLCInterfaceType PLCInterfaceType
        {
            get { return this.plcInterfaceType; }
            set
            {
                this.SetProperty(ref this.plcInterfaceType, value);
            }
        }

        public System.Windows.Input.ICommand SetPLCProtocolCommand
        {
            get
            {
                return OnSetPLCProtocolCommand;
            }
        }
        DelegateCommand OnSetPLCProtocolCommand;
        /// <summary>
        /// Does nothing while the selection is Unknown. Otherwise the controller decides
        /// authorization. If authorized, the protocol is stored and the user is told a services
        /// restart is needed; if refused, nothing is shown here.
        /// </summary>
        void onSetPLCProtocolCommand()
        {
            if (this.PLCInterfaceType == PLCInterfaceType.Unknown)
                return;

            if (controller.Authorized(allowFtaIfOffSeason: true))
            {
                controller.SetPLCProtocol(PLCInterfaceType);
                messageBox.ShowSuccess("OPC Protocol Changed", "OPC Protocol Set. Restart Services to take effect.");
            }
        }
        /// <summary>
        /// Returns false, so the button bound to SetPLCProtocolCommand reports that it cannot
        /// execute.
        /// </summary>
        private bool CanSetPLCProtocol()
        {
            return false;
        }
        #endregion

        #region Smart Router Methods
        /// <summary>
        /// Asks for confirmation before the reboot; declining leaves the router untouched.
        /// </summary>
        private void onRebootSmartRouterButton()
        {
            if (messageBox.ShowAreYouSure("Are you sure you'd like to reboot Smart Router?"))
            {
                controller.RebootSmartRouter();
            }
        }
        /// <summary>
        /// Rechecks CanSetSmartRouter at click time rather than relying on the button state. The
        /// argument order differs from the order the properties are declared in: DHCP, VPN flag,
        /// profile, then IP, subnet, gateway and both name servers.
        /// </summary>
        private void onSetSmartRouterConfigButton()
        {
            if (CanSetSmartRouter())
            {
                controller.SetSmartRouter(
                    SmartRouter_UseDhcp,
                    SmartRouter_VpnEnabled,
                    SmartRouter_VPN_DesiredProfile,
                    SmartRouter_IP_Config,
                    SmartRouter_Subnet_Config,
                    SmartRouter_Gateway_Config,
                    SmartRouter_NS1_Config,
                    SmartRouter_NS2_Config
                );
            }
            else
            {
                // The exception passed to ShowError carries a fixed message for the message box
                // service; it is not thrown.
                messageBox.ShowError("The Smart Router cannot be configured using the requested settings. Please review them and try again.", new RALVIDORException("Invalid Smart Router Configuration Requested"));
            }
        }
        /// <summary>
        /// Returns false, so the Set handler takes its error branch and the bound button reports
        /// that it cannot execute.
        /// </summary>
        private bool CanSetSmartRouter()
        {
            return false;
        }
        private bool CanRebootSmartRouter()
        {
            return false;
        }
        /// <summary>
        /// Names longer than 15 characters are cut to their first 14 plus '...', so a 20-character
        /// name shows as 17 characters. A name of exactly 15 characters is shown whole. A null name
        /// gives null, because the null-conditional length comparison is false.
        /// </summary>
        public string MachineName => System.Environment.MachineName?.Length > 15 ? System.Environment.MachineName.Substring(0, 14) + "..." : System.Environment.MachineName;

        private bool smartRouter_UseDhcp;
        private bool smartRouter_VPN_Enabled;
        private string smartRouter_IP_Config;
        private string smartRouter_Gateway_Config;
        private string smartRouter_Subnet_Config;
        private string smartRouter_NS1_Config;
        private string smartRouter_NS2_Config;
        private bool smartRouter_IP_Valid;
        private bool smartRouter_Gateway_Valid;
        private bool smartRouter_Subnet_Valid;
        private bool smartRouter_NS1_Valid;
        private bool smartRouter_NS2_Valid;
        private bool internalRouter_UseDhcp;
        private string internalRouter_IP_Config;
        private string internalRouter_Gateway_Config;
        private string internalRouter_Subnet_Config;
        private string internalRouter_NS1_Config;
        private string internalRouter_NS2_Config;
        private bool internalRouter_IP_Valid;
        private bool internalRouter_Gateway_Valid;
        private bool internalRouter_Subnet_Valid;
        private bool internalRouter_NS1_Valid;
        private bool internalRouter_NS2_Valid;

        /// <summary>
        /// Storing the flag first matters, because the config setters below rerun validators that
        /// read this flag. Turning DHCP on nulls all five addresses, and each validator then
        /// reports valid because DHCP is already on. Turning it off revalidates the current text,
        /// so fields that were nulled become invalid until they are filled in.
        /// </summary>
        public bool SmartRouter_UseDhcp
        {
            get
            {
                return smartRouter_UseDhcp;
            }
            set
            {
                SetProperty(ref smartRouter_UseDhcp, value);

                if (value == true)
                {
                    SmartRouter_IP_Config = null;
                    SmartRouter_Subnet_Config = null;
                    SmartRouter_NS1_Config = null;
                    SmartRouter_NS2_Config = null;
                    SmartRouter_Gateway_Config = null;
                }
                else
                {
                    validate_smartRouter_ip();
                    validate_smartRouter_subnet();
                    validate_smartRouter_gateway();
                    validate_smartRouter_ns1();
                    validate_smartRouter_ns2();
                }

                // Requeried in both branches, since the DHCP flag itself is sent with the command.
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// No validation runs for the profile; the command is only requeried.
        /// </summary>
        public string SmartRouter_VPN_DesiredProfile
        {
            get { return smartRouter_VPN_DesiredProfile; }
            set
            {
                SetProperty(ref smartRouter_VPN_DesiredProfile, value);
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        public bool SmartRouter_VpnEnabled
        {
            get => smartRouter_VPN_Enabled;
            set
            {
                SetProperty(ref smartRouter_VPN_Enabled, value);
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Each address setter stores the text, revalidates just that field and requeries the set
        /// command, leaving the other fields' flags as they were.
        /// </summary>
        public string SmartRouter_IP_Config
        {
            get { return smartRouter_IP_Config; }
            set
            {
                SetProperty(ref smartRouter_IP_Config, value);
                validate_smartRouter_ip();
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        public string SmartRouter_Subnet_Config
        {
            get { return smartRouter_Subnet_Config; }
            set
            {
                SetProperty(ref smartRouter_Subnet_Config, value);
                validate_smartRouter_subnet();
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        public string SmartRouter_NS1_Config
        {
            get { return smartRouter_NS1_Config; }
            set
            {
                SetProperty(ref smartRouter_NS1_Config, value);
                validate_smartRouter_ns1();
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        public string SmartRouter_NS2_Config
        {
            get { return smartRouter_NS2_Config; }
            set
            {
                SetProperty(ref smartRouter_NS2_Config, value);
                validate_smartRouter_ns2();
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        public string SmartRouter_Gateway_Config
        {
            get { return smartRouter_Gateway_Config; }
            set
            {
                SetProperty(ref smartRouter_Gateway_Config, value);
                validate_smartRouter_gateway();
                onSetSmartRouter.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// The validity flags are plain bindable values, set by the validate_* methods above.
        /// </summary>
        public bool SmartRouter_IP_Valid { get { return smartRouter_IP_Valid; } set { SetProperty(ref smartRouter_IP_Valid, value); } }
        public bool SmartRouter_Subnet_Valid { get { return smartRouter_Subnet_Valid; } set { SetProperty(ref smartRouter_Subnet_Valid, value); } }
        public bool SmartRouter_NS1_Valid { get { return smartRouter_NS1_Valid; } set { SetProperty(ref smartRouter_NS1_Valid, value); } }
        public bool SmartRouter_NS2_Valid { get { return smartRouter_NS2_Valid; } set { SetProperty(ref smartRouter_NS2_Valid, value); } }
        public bool SmartRouter_Gateway_Valid { get { return smartRouter_Gateway_Valid; } set { SetProperty(ref smartRouter_Gateway_Valid, value); } }
        /// <summary>
        /// Mirrors SmartRouter_UseDhcp for the internal router, including the store-then-clear
        /// order.
        /// </summary>
        public bool InternalRouter_UseDhcp
        {
            get
            {
                return internalRouter_UseDhcp;
            }
            set
            {
                SetProperty(ref internalRouter_UseDhcp, value);

                if (value == true)
                {
                    InternalRouter_IP_Config = null;
                    InternalRouter_Subnet_Config = null;
                    InternalRouter_NS1_Config = null;
                    InternalRouter_NS2_Config = null;
                    InternalRouter_Gateway_Config = null;
                }
                else
                {
                    validate_internalRouter_ip();
                    validate_internalRouter_subnet();
                    validate_internalRouter_gateway();
                    validate_internalRouter_ns1();
                    validate_internalRouter_ns2();
                }

                onSetInternalRouter.RaiseCanExecuteChanged();
            }
        }
        public string InternalRouter_IP_Config
        {
            get { return internalRouter_IP_Config; }
            set
            {
                SetProperty(ref internalRouter_IP_Config, value);
                validate_internalRouter_ip();
                onSetInternalRouter.RaiseCanExecuteChanged();
            }
        }
        public string InternalRouter_Subnet_Config
        {
            get { return internalRouter_Subnet_Config; }
            set
            {
                SetProperty(ref internalRouter_Subnet_Config, value);
                validate_internalRouter_subnet();
                onSetInternalRouter.RaiseCanExecuteChanged();
            }
        }
        public string InternalRouter_NS1_Config
        {
            get { return internalRouter_NS1_Config; }
            set
            {
                SetProperty(ref internalRouter_NS1_Config, value);
                validate_internalRouter_ns1();
                onSetInternalRouter.RaiseCanExecuteChanged();
            }
        }
        public string InternalRouter_NS2_Config
        {
            get { return internalRouter_NS2_Config; }
            set
            {
                SetProperty(ref internalRouter_NS2_Config, value);
                validate_internalRouter_ns2();
                onSetInternalRouter.RaiseCanExecuteChanged();
            }
        }
        public string InternalRouter_Gateway_Config
        {
            get { return internalRouter_Gateway_Config; }
            set
            {
                SetProperty(ref internalRouter_Gateway_Config, value);
                validate_internalRouter_gateway();
                onSetInternalRouter.RaiseCanExecuteChanged();
            }
        }
        public bool InternalRouter_IP_Valid { get { return internalRouter_IP_Valid; } set { SetProperty(ref internalRouter_IP_Valid, value); } }
        public bool InternalRouter_Subnet_Valid { get { return internalRouter_Subnet_Valid; } set { SetProperty(ref internalRouter_Subnet_Valid, value); } }
        public bool InternalRouter_NS1_Valid { get { return internalRouter_NS1_Valid; } set { SetProperty(ref internalRouter_NS1_Valid, value); } }
        public bool InternalRouter_NS2_Valid { get { return internalRouter_NS2_Valid; } set { SetProperty(ref internalRouter_NS2_Valid, value); } }
        public bool InternalRouter_Gateway_Valid { get { return internalRouter_Gateway_Valid; } set { SetProperty(ref internalRouter_Gateway_Valid, value); } }
        /// <summary>
        /// True when the key is invalid and non-empty; written by the FieldWifi_WPAKey_Valid
        /// setter.
        /// </summary>
        public bool WpaKeyErrorFlag
        {
            get
            {
                return wpaKeyErrorFlag;
            }
            set
            {
                SetProperty(ref wpaKeyErrorFlag, value);
            }
        }
        #endregion

        #region Internal Router Methods
        /// <summary>
        /// Resets the Windows network settings through the controller without confirmation; its
        /// command can always execute.
        /// </summary>
        private void onResetWinConfigButton()
        {
            controller.ResetWinNet();
        }
        private bool CanResetWinNet()
        {
            return true;
        }
        /// <summary>
        /// Unlike the smart router handler, this one asks for confirmation after the validity check
        /// and before sending. The argument order is DHCP, IP, subnet, gateway, NS1, NS2.
        /// </summary>
        private void onSetInternalRouterConfigButton()
        {
            if (CanSetInternalRouter())
            {
                if (messageBox.ShowAreYouSure("Under normal operation, this router is internal to the network, and does not interact directly with the venue. It is recommended that you do not change configuration on this device without consulting SELVIBEX Engineering. Are you sure you would like to continue?"))
                {
                    controller.SetInternalRouter(
                        InternalRouter_UseDhcp,
                        InternalRouter_IP_Config,
                        InternalRouter_Subnet_Config,
                        InternalRouter_Gateway_Config,
                        InternalRouter_NS1_Config,
                        InternalRouter_NS2_Config
                    );
                }
            }
            else
            {
                messageBox.ShowError("The internal Router cannot be configured using the requested settings. Please review them and try again.", new RALVIDORException("Invalid Router Configuration Requested"));
            }
        }
        private bool CanSetInternalRouter()
        {
            return false;
        }
        #endregion

        #region Access Point Methods
        /// <summary>
        /// Three gates run in order: controller authorization (a refusal shows nothing here), then
        /// CanSetApChannel_24GHz, then the channel and width check. Only the channel is sent for
        /// 2.4 GHz.
        /// </summary>
        private void onSetApChannelConfigButton_24GHz()
        {
            if (controller.Authorized(allowFtaIfOffSeason: true))
            {
                if (CanSetApChannel_24GHz())
                {
                    if (!IsValidChannelWidthCombo_24GHz())
                    {
                        messageBox.ShowError("The Access Point cannot be configured using the requested settings. The requested channel and width do not meet the hardware operation standards.", new RALVIDORException("Invalid AP Configuration Requested"));
                        return;
                    }
                    controller.SetAccessPointChannel_24GHz(ApChannel_24GHz);
                }
                else
                {
                    messageBox.ShowError("The Access Point cannot be configured using the requested settings. Please review them and try again.", new RALVIDORException("Invalid AP Configuration Requested"));
                }
            }
        }
        public List<AccessPointChannelsType_24GHz> PossibleChannels_24GHz => null;
        private bool CanSetApChannel_24GHz()
        {
            return false;
        }
        /// <summary>
        /// Returns true for every selection, so only the other gates can stop a 2.4 GHz change.
        /// </summary>
        private bool IsValidChannelWidthCombo_24GHz()
        {
            return true;
        }

        /// <summary>
        /// Uses the same gate order as the 2.4 GHz handler. The 5 GHz call also sends the width,
        /// the minimum rate and the test robot group.
        /// </summary>
        private void onSetApChannelConfigButton_5GHz()
        {
            if (controller.Authorized(allowFtaIfOffSeason: true))
            {
                if (CanSetApChannel_5GHz())
                {
                    if (!IsValidChannelWidthCombo_5GHz())
                    {
                        messageBox.ShowError("The Access Point cannot be configured using the requested settings. The requested channel and width do not meet the hardware operation standards.", new RALVIDORException("Invalid AP Configuration Requested"));
                        return;
                    }
                    controller.SetAccessPointChannel_5GHz(ApChannel_5GHz, ApWidth_5GHz, ApMinRate_5GHz, TestRobotGroup_5GHz);
                }
                else
                {
                    messageBox.ShowError("The Access Point cannot be configured using the requested settings. Please review them and try again.", new RALVIDORException("Invalid AP Configuration Requested"));
                }
            }
        }
        public List<AccessPointChannelsType_5GHz> PossibleChannels_5GHz => null;
        public List<AccessPointFrequenciesType_5GHz> PossibleWidths_5GHz => null;
        public List<TestRobotsGroupType> PossibleTestRobotGroups_5GHz => null;
        public List<AccessPointMinRates> PossibleAccessPointRates_5GHz => null;
        private bool CanSetApChannel_5GHz()
        {
            return false;
        }
        /// <summary>
        /// Rejects three pairings and accepts everything else: 40 MHz above with channel 48 or 161,
        /// 80 MHz with channel 36 or 149, and channel 165 with any width other than 20 MHz. For
        /// example, channel 165 at 40 MHz above fails the third rule, while channel 44 at 80 MHz
        /// passes.
        /// </summary>
        private bool IsValidChannelWidthCombo_5GHz()
        {
            if (ApWidth_5GHz == AccessPointFrequenciesType_5GHz.Freq_40_Above && (ApChannel_5GHz == AccessPointChannelsType_5GHz.Channel_48 || ApChannel_5GHz == AccessPointChannelsType_5GHz.Channel_161))
            {
                return false;
            }
            if (ApWidth_5GHz == AccessPointFrequenciesType_5GHz.Freq_80 && (ApChannel_5GHz == AccessPointChannelsType_5GHz.Channel_36 || ApChannel_5GHz == AccessPointChannelsType_5GHz.Channel_149))
            {
                return false;
            }
            if (ApChannel_5GHz == AccessPointChannelsType_5GHz.Channel_165 && ApWidth_5GHz != AccessPointFrequenciesType_5GHz.Freq_20)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the enabled state as a bool together with the defaults flag, SSID and key. With
        /// defaults on or Wi-Fi disabled, the SSID and key are null by this point because those
        /// setters clear them.
        /// </summary>
        private void onSetApFieldWifiConfigButton()
        {
            if (CanSetApFieldWifi())
            {
                controller.SetAccessPointFieldWifi((FieldWifi_Enabled == FieldWifiEnabledEnum.Enabled), FieldWifi_UseDefaults, FieldWifi_SSID, FieldWifi_WPAKey);
            }
            else
            {
                messageBox.ShowError("The Access Point cannot be configured using the requested settings. Please review them and try again.", new RALVIDORException("Invalid AP Configuration Requested"));
            }
        }
        private bool CanSetApFieldWifi()
        {
            return false;
        }

        private AccessPointChannelsType_5GHz apChannel_5GHz;
        private AccessPointFrequenciesType_5GHz apWidth_5GHz;
        private TestRobotsGroupType apRobotGroup_5GHz;
        private AccessPointMinRates apMinRate_5GHz;
        private AccessPointChannelsType_24GHz apChannel_24GHz;

        /// <summary>
        /// Each access point setter only requeries its band's command; no validation runs until the
        /// click handler.
        /// </summary>
        public AccessPointChannelsType_5GHz ApChannel_5GHz
        {
            get => apChannel_5GHz;
            set
            {
                SetProperty(ref apChannel_5GHz, value);
                onSetApChannel_5GHz.RaiseCanExecuteChanged();
            }
        }
        public AccessPointFrequenciesType_5GHz ApWidth_5GHz
        {
            get => apWidth_5GHz;
            set
            {
                SetProperty(ref apWidth_5GHz, value);
                onSetApChannel_5GHz.RaiseCanExecuteChanged();
            }
        }
        public TestRobotsGroupType TestRobotGroup_5GHz
        {
            get => apRobotGroup_5GHz;
            set
            {
                SetProperty(ref apRobotGroup_5GHz, value);
                onSetApChannel_5GHz.RaiseCanExecuteChanged();
            }
        }
        public AccessPointChannelsType_24GHz ApChannel_24GHz
        {
            get => apChannel_24GHz;
            set
            {
                SetProperty(ref apChannel_24GHz, value);
                onSetApChannel_24GHz.RaiseCanExecuteChanged();
            }
        }

        private FieldWifiEnabledEnum fieldWifi_Enabled;
        private bool fieldWifi_UseDefaults;
        private string fieldWifi_SSID;
        private string fieldWifi_WPAKey;

        /// <summary>
        /// Both validity flags start false, so the Wi-Fi entries read as invalid until a setter
        /// first runs the validators.
        /// </summary>
        private bool fieldWifi_Textboxes_Enabled = false;
        private bool fieldWifi_SSID_Valid = false;
        private string fieldWifi_SSID_Indicator_Tooltip;
        private bool fieldWifi_WPAKey_Valid = false;
        private string fieldWifi_WPAKey_Indicator_Tooltip;
        private bool wpaKeyErrorFlag;

        /// <summary>
        /// Order matters here. The value is stored before the SSID and key are cleared, and the
        /// SSID setter accepts null even while disabled, so the clear succeeds. The text box state
        /// and both validators run after the clear. This setter also requeries the 2.4 GHz channel
        /// command, not only the Wi-Fi command.
        /// </summary>
        public FieldWifiEnabledEnum FieldWifi_Enabled { get { return this.fieldWifi_Enabled; } set { SetProperty(ref fieldWifi_Enabled, value); if (value == FieldWifiEnabledEnum.Disabled) { FieldWifi_SSID = null; FieldWifi_WPAKey = null; } check_fieldWifi_textboxes_status(); validate_fieldWifi_ssid(); validate_fieldWifi_wpaKey(); onSetApFieldWifi.RaiseCanExecuteChanged(); onSetApChannel_24GHz.RaiseCanExecuteChanged(); } }
        public AccessPointMinRates ApMinRate_5GHz
        {
            get => apMinRate_5GHz;
            set
            {
                SetProperty(ref apMinRate_5GHz, value);
                onSetApChannel_5GHz.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Write-only adapter for views that bind a bool: true maps to Enabled and false to
        /// Disabled, and the enum setter does the rest.
        /// </summary>
        public bool FieldWifi_Enabled_BoolSet { set { FieldWifi_Enabled = (value == true) ? FieldWifiEnabledEnum.Enabled : FieldWifiEnabledEnum.Disabled; } }
        public bool FieldWifi_UseDefaults
        {
            get { return fieldWifi_UseDefaults; }
            set
            {
                // Choosing defaults clears both custom values. Their setters validate while the
                // flag is already true, so both report valid.
                SetProperty(ref fieldWifi_UseDefaults, value); if (value == true) { FieldWifi_SSID = null; FieldWifi_WPAKey = null; }
                check_fieldWifi_textboxes_status();
                validate_fieldWifi_ssid();
                validate_fieldWifi_wpaKey();
                onSetApFieldWifi.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// This is just used for enabling/disabling textboxes in the View. UI Stuff
        /// </summary>
        public bool FieldWifi_Textboxes_Enabled { get { return fieldWifi_Textboxes_Enabled; } set { SetProperty(ref fieldWifi_Textboxes_Enabled, value); } }
        /// <summary>
        /// While Wi-Fi is disabled, non-null values are dropped but validation and the requery
        /// still run. Null is let through so that disabling Wi-Fi and choosing defaults can clear
        /// the SSID.
        /// </summary>
        public string FieldWifi_SSID
        {
            get { return fieldWifi_SSID; }
            set
            {
                //When not enabled, only allow it to be explicitly nulled
                if (this.FieldWifi_Enabled == FieldWifiEnabledEnum.Enabled || value == null)
                {
                    SetProperty(ref fieldWifi_SSID, value);
                }

                validate_fieldWifi_ssid();
                onSetApFieldWifi.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Unlike the SSID, the key is stored whatever the Wi-Fi state; validation then decides
        /// whether it is acceptable.
        /// </summary>
        public string FieldWifi_WPAKey
        {
            get { return fieldWifi_WPAKey; }
            set
            {
                SetProperty(ref fieldWifi_WPAKey, value);
                validate_fieldWifi_wpaKey();
                onSetApFieldWifi.RaiseCanExecuteChanged();
            }
        }
        public bool FieldWifi_SSID_Valid { get { return fieldWifi_SSID_Valid; } set { SetProperty(ref fieldWifi_SSID_Valid, value); } }
        public string FieldWifi_SSID_Indicator_Tooltip { get { return fieldWifi_SSID_Indicator_Tooltip; } set { SetProperty(ref fieldWifi_SSID_Indicator_Tooltip, value); } }
        /// <summary>
        /// Setting this flag also updates WpaKeyErrorFlag. An invalid but empty key raises no error
        /// flag, so a blank box is not marked as an error, while a short key such as 'abc' is. The
        /// validators set the tooltip before this flag, so the text is already current when the
        /// flag changes.
        /// </summary>
        public bool FieldWifi_WPAKey_Valid { get { return fieldWifi_WPAKey_Valid; } set { SetProperty(ref fieldWifi_WPAKey_Valid, value); if (FieldWifi_WPAKey_Valid == true) { WpaKeyErrorFlag = false; } else { WpaKeyErrorFlag = (string.IsNullOrEmpty(FieldWifi_WPAKey) == false); } } }
        public string FieldWifi_WPAKey_Indicator_Tooltip { get { return fieldWifi_WPAKey_Indicator_Tooltip; } set { SetProperty(ref fieldWifi_WPAKey_Indicator_Tooltip, value); } }
        #endregion

        #region Smart Router Proxy Config
        /// <summary>
        /// Allows the UI to enumerate the possible VPN Profiles
        /// </summary>
        public ObservableCollection<string> SmartRouter_PossibleProfiles => controller.SmartRouter_PossibleProfiles;
        private bool smartRouter_ShowProfilesDropdown;
        public bool SmartRouter_ShowProfilesDropdown
        {
            get => smartRouter_ShowProfilesDropdown;
            set => SetProperty(ref smartRouter_ShowProfilesDropdown, value);
        }

        private string smartRouter_VPN_DesiredProfile;
        private string smartRouter_CurrentProfile;
        /// <summary>
        /// Clearing the current profile (null or empty) also clears the desired profile, which
        /// requeries the smart router command. A non-empty current profile leaves the desired
        /// profile as chosen.
        /// </summary>
        public string SmartRouter_CurrentProfile
        {
            get => smartRouter_CurrentProfile;
            set
            {
                SetProperty(ref smartRouter_CurrentProfile, value);
                if (string.IsNullOrEmpty(value))
                {
                    SmartRouter_VPN_DesiredProfile = value;
                }
            }
        }
        #endregion
    }
}
