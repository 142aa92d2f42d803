/*
 * Wraps the local settings service so that each overridden write first lets the base class store
 * the value and then announces a SystemConfigKey through the infrastructure hub client. The
 * constructor also subscribes to the hub's "SystemConfigValueChanged" message. It routes each
 * incoming key to a virtual hook, which by default only logs it and which subclasses can override
 * to react. Notices carry the key alone, so a listener reads the new value back from settings, and
 * because the store happens before the notice, that read sees it. The subscription token lives in
 * one field until Dispose(true) releases it.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Net;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// This class is EXACTLY like "SettingsLocalDataService", except that it raises system config changed events.
    /// </summary>
    public class SettingsWithNotifyLocalDataService : SettingsLocalDataService, ISettingsWithNotifyDataService
    {
        /// <summary>
        /// Set once in the constructor and used both to send notices and, through its Hub, to
        /// receive them; a null client makes the constructor throw when RegisterHubClientHandlers
        /// reads Hub.
        /// </summary>
        private IInfrastructureHubClient hubClient;
        /// <summary>
        /// Token returned by Hub.On. It is null after DisposeHubClientHandlers, which lets that
        /// method run more than once without disposing the token twice.
        /// </summary>
        private IDisposable systemConfigValueChangedHandler;

        /// <summary>
        /// The base constructor runs first, so the repository and the logger are in place before
        /// the subscription is made. Once RegisterHubClientHandlers returns, incoming messages can
        /// reach SystemConfigValueChangedEvent. A subclass override of that hook can therefore be
        /// called before the subclass's own constructor body has run.
        /// </summary>
        public SettingsWithNotifyLocalDataService(ISettingsRepository repositoryParam, IInfrastructureHubClient hubClientParam, ILogger<SettingsWithNotifyLocalDataService> loggerParam) : base(repositoryParam, loggerParam)
        {
            // Assigned before registration because RegisterHubClientHandlers reads hubClient.Hub.
            hubClient = hubClientParam;
            RegisterHubClientHandlers();
        }

        /// <summary>
        /// Releases the hub subscription so that later SystemConfigValueChanged messages no longer
        /// reach SystemConfigValueChangedEvent; it is called only from Dispose(true).
        /// </summary>
        private void DisposeHubClientHandlers()
        {
            if (systemConfigValueChangedHandler != null)
            {
                systemConfigValueChangedHandler.Dispose();
                // Clearing the field means a second call finds null and does nothing, e.g. when
                // Dispose is called twice.
                systemConfigValueChangedHandler = null;
            }
        }

        private void RegisterHubClientHandlers()
        {
            // Hub.On binds the hub method name "SystemConfigValueChanged" to a handler that takes
            // one SystemConfigKey argument, and the name must match what the sender invokes. The
            // returned IDisposable removes the handler when disposed. This method runs only from
            // the constructor; a second call would overwrite the field and lose the earlier token.
            systemConfigValueChangedHandler = hubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", data =>
            {
                // The lambda only forwards the key, so subclasses change the reaction by
                // overriding the hook, not by touching the registration.
                SystemConfigValueChangedEvent(data);
            });
        }

        /// <summary>
        /// Hook for keys received from the hub. It gets only the key, so an override that needs the
        /// value must read it from these settings.
        /// </summary>
        protected virtual void SystemConfigValueChangedEvent(SystemConfigKey configKeyParam)
        {
            // The base reaction is a debug log entry naming the key, e.g. a received ScreenDisplay
            // key is written as "SystemConfigValueChanged: ScreenDisplay" when debug logging is
            // on.
            logger.LogDebug("SystemConfigValueChanged: {0}", configKeyParam);
        }

        // Reset the overlay settings
        public override void ResetDefaultAudienceConfiguration(string configIdParam)
        {
            // The base reset runs first, so by the time the notices go out, listeners that read
            // the settings back get the reset values.
            base.ResetDefaultAudienceConfiguration(configIdParam);
            // Thirteen notices follow, one hub call each, so a listener can get up to thirteen
            // separate callbacks for one reset. Only these keys are announced:
            // AudienceWindowCoords, AudienceCmpIsCenterDisplay, AudienceAwardDisplayStyle and the
            // other audience keys set further down get no notice from a reset.
            hubClient.SystemConfigValueChanged(SystemConfigKey.ScreenDisplay);
            hubClient.SystemConfigValueChanged(SystemConfigKey.BackgroundGreenScreenColor);
            hubClient.SystemConfigValueChanged(SystemConfigKey.RealTimeScoringDisplayType);
            hubClient.SystemConfigValueChanged(SystemConfigKey.RealTimeScoringHorizontalFlipSelector);
            hubClient.SystemConfigValueChanged(SystemConfigKey.RealTimeScoringVerticalPositionSelector);
            hubClient.SystemConfigValueChanged(SystemConfigKey.LanguageSelector);
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceBackgroundStyle);
            // The OBS address, enabled flag and password go out as three notices in that order.
            // Since the base reset ran before any of them, a listener reacting to the first
            // already reads all three reset values.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceOBSIntegrationAddress);
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceOBSIntegrationEnabled);
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceOBSIntegrationPassword);
            // The NDI mode, frame grab interval and frame rate numerator all come from the same
            // reset, so a listener reacting to NDIModeType already reads the reset interval and
            // numerator.
            hubClient.SystemConfigValueChanged(SystemConfigKey.NDIModeType);
            hubClient.SystemConfigValueChanged(SystemConfigKey.NDIFrameGrabMsInterval);
            hubClient.SystemConfigValueChanged(SystemConfigKey.NDIFrameRateNumerator);
        }

        // Set the Screen Display
        public override void SetScreenDisplay(string configIdParam, ScreenDisplays screenDisplayParam)
        {
            // Screen display changes are announced under ScreenDisplay.
            base.SetScreenDisplay(configIdParam, screenDisplayParam);
            hubClient.SystemConfigValueChanged(SystemConfigKey.ScreenDisplay);
        }

        // Set the location of the Audience Window
        public override void SetAudienceWindowCoords(string configIdParam, AudienceWindowCoords coordsParam)
        {
            base.SetAudienceWindowCoords(configIdParam, coordsParam);
            // Every setter here keeps this store-then-notify order. If the base call throws, the
            // exception leaves before the notice is sent, so listeners are told only of writes
            // that returned.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceWindowCoords);
        }

        // Set the GreenScreen Background Color
        public override void SetBackgroundGreenScreenColor(string configIdParam, System.Windows.Media.Color colorParam)
        {
            base.SetBackgroundGreenScreenColor(configIdParam, colorParam);
            // This layer compares nothing, so assigning the color already held still sends a
            // BackgroundGreenScreenColor notice.
            hubClient.SystemConfigValueChanged(SystemConfigKey.BackgroundGreenScreenColor);
        }

        // Set the Setting to have the Cmp always in the center of the Audience Screen
        public override void SetAudienceCmpIsCenterScreen(string configIdParam, bool boolParam)
        {
            base.SetAudienceCmpIsCenterScreen(configIdParam, boolParam);
            // The method name says CenterScreen but the key sent is AudienceCmpIsCenterDisplay,
            // and listeners match on the key.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceCmpIsCenterDisplay);
        }

        // Set the Real Time Scoring Display setting
        public override void SetRealTimeScoringDisplayType(string configIdParam, RealTimeScoringDisplayType style)
        {
            base.SetRealTimeScoringDisplayType(configIdParam, style);
            hubClient.SystemConfigValueChanged(SystemConfigKey.RealTimeScoringDisplayType);
        }

        // Set the RealTimeScoringVerticalPositionSelector
        public override void SetRealTimeScoringVerticalPositionSelector(string configIdParam, RealTimeScoringVerticalPositionSelectorType style)
        {
            base.SetRealTimeScoringVerticalPositionSelector(configIdParam, style);
            // Vertical position and horizontal flip are separate keys, so changing both sends two
            // notices.
            hubClient.SystemConfigValueChanged(SystemConfigKey.RealTimeScoringVerticalPositionSelector);
        }

        public override void SetNDIModeType(string configIdParam, NDIModeType modeParam)
        {
            base.SetNDIModeType(configIdParam, modeParam);
            // Sent alone: the frame grab interval and frame rate numerator keep their own notices,
            // so a mode change does not announce them.
            hubClient.SystemConfigValueChanged(SystemConfigKey.NDIModeType);
        }

        public override void SetNDIFrameGrabMsInterval(string configIdParam, int intervalParam)
        {
            base.SetNDIFrameGrabMsInterval(configIdParam, intervalParam);
            // This layer checks no range; for example, 0 or a negative interval reaches the base
            // as given, and the notice follows if the base returns.
            hubClient.SystemConfigValueChanged(SystemConfigKey.NDIFrameGrabMsInterval);
        }

        public override void SetNDIFrameRateNumerator(string configIdParam, int intervalParam)
        {
            base.SetNDIFrameRateNumerator(configIdParam, intervalParam);
            hubClient.SystemConfigValueChanged(SystemConfigKey.NDIFrameRateNumerator);
        }

        // Set the RealTimeScoringHorizontalFlipSelector
        public override void SetRealTimeScoringHorizontalFlipSelector(string configIdParam, RealTimeScoringHorizontalFlipSelectorType style)
        {
            base.SetRealTimeScoringHorizontalFlipSelector(configIdParam, style);
            hubClient.SystemConfigValueChanged(SystemConfigKey.RealTimeScoringHorizontalFlipSelector);
        }

        // Set the AllianceHybridShowChromaTypeSelector
        public override void SetAllianceHybridShowChromaTypeSelector(string configIdParam, AllianceHybridShowChromaType style)
        {
            base.SetAllianceHybridShowChromaTypeSelector(configIdParam, style);
            // Here the key has the same name as the method, unlike the award and animation setters
            // below.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AllianceHybridShowChromaTypeSelector);
        }

        // Set the AudienceAwardDisplayType setting
        public override void SetAudienceAwardDisplayType(string configIdParam, AudienceAwardDisplayType style)
        {
            base.SetAudienceAwardDisplayType(configIdParam, style);
            // The value type is AudienceAwardDisplayType, but the key sent is
            // AudienceAwardDisplayStyle.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceAwardDisplayStyle);
        }

        // Set the AnimationRenderingType setting
        public override void SetAnimationRenderingType(string configIdParam, AnimationRenderingType style)
        {
            base.SetAnimationRenderingType(configIdParam, style);
            // Announced under AnimationRenderingSelector, not under a key named after the setter.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AnimationRenderingSelector);
        }

        // Set the LanguageSelector setting
        public override void SetLanguageSelector(string configIdParam, string lang)
        {
            base.SetLanguageSelector(configIdParam, lang);
            // The language string goes to the base as given, null or empty included; the notice
            // carries only LanguageSelector.
            hubClient.SystemConfigValueChanged(SystemConfigKey.LanguageSelector);
        }

        // Set the AudienceBackgroundStyle setting
        public override void SetAudienceBackgroundStyle(string configIdParam, AudienceVideoBackgroundType style)
        {
            base.SetAudienceBackgroundStyle(configIdParam, style);
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceBackgroundStyle);
        }

        // Set the syncaudiencewindowwithobs
        public override void SetAudienceOBSIntegrationEnabled(string configIdParam, bool enabled)
        {
            base.SetAudienceOBSIntegrationEnabled(configIdParam, enabled);
            // The three OBS setters each notify on their own. If a caller sets the enabled flag
            // before the address and password, a listener reacting to the flag can still read the
            // earlier address and password.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceOBSIntegrationEnabled);
        }

        // Set the SetAudienceOBSIntegrationAddress setting
        public override void SetAudienceOBSIntegrationAddress(string configIdParam, string address)
        {
            base.SetAudienceOBSIntegrationAddress(configIdParam, address);
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceOBSIntegrationAddress);
        }

        // Set the SetAudienceOBSIntegrationPassword setting
        public override void SetAudienceOBSIntegrationPassword(string configIdParam, string password)
        {
            base.SetAudienceOBSIntegrationPassword(configIdParam, password);
            // Only the key is passed to the hub client, so the password value itself is not part
            // of the notice.
            hubClient.SystemConfigValueChanged(SystemConfigKey.AudienceOBSIntegrationPassword);
        }

        /// <summary>
        /// Only the setter is overridden, so reads use the base getter unchanged; the same holds
        /// for every property below.
        /// </summary>
        public override string RALVIDORInstallersPath
        {
            set { base.RALVIDORInstallersPath = value; hubClient.SystemConfigValueChanged(SystemConfigKey.RALVIDORInstallersPath); }
        }

        // TestRobot Group Setting
        public override TestRobotsGroupType TestRobotsGroup
        {
            set { base.TestRobotsGroup = value; hubClient.SystemConfigValueChanged(SystemConfigKey.TestRobotsGroup); }
        }

        public override string BackgroundVideoMessage
        {
            set { base.BackgroundVideoMessage = value; hubClient.SystemConfigValueChanged(SystemConfigKey.BackgroundVideoMessage); }
        }

        public override VideoSwitchOptions VideoSwitchOption
        {
            set { base.VideoSwitchOption = value; hubClient.SystemConfigValueChanged(SystemConfigKey.VideoSwitchOption); }
        }

        public override ushort AutoTime
        {
            // The match times are ushort, so each accepts 0 to 65535 and has its own key. Setting
            // AutoTime, TeleopTime and AutoTeleopTransitionTime one after another sends three
            // notices.
            set { base.AutoTime = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AutoTime); }
        }

        public override ushort TeleopTime
        {
            set { base.TeleopTime = value; hubClient.SystemConfigValueChanged(SystemConfigKey.TeleopTime); }
        }

        public override ushort AutoTeleopTransitionTime
        {
            set { base.AutoTeleopTransitionTime = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AutoTeleopTransitionTime); }
        }

        public override ushort Warning1Time
        {
            // No relation between the warning times is checked in this layer; each value is stored
            // and announced on its own.
            set { base.Warning1Time = value; hubClient.SystemConfigValueChanged(SystemConfigKey.Warning1Time); }
        }

        public override ushort Warning2Time
        {
            set { base.Warning2Time = value; hubClient.SystemConfigValueChanged(SystemConfigKey.Warning2Time); }
        }

        public override ushort TimeoutWarning1Time
        {
            set { base.TimeoutWarning1Time = value; hubClient.SystemConfigValueChanged(SystemConfigKey.TimeoutWarning1Time); }
        }

        public override ushort TimeoutTime
        {
            set { base.TimeoutTime = value; hubClient.SystemConfigValueChanged(SystemConfigKey.TimeoutTime); }
        }

        public override int CurrentWizardStep
        {
            // Wizard step changes are announced like any other setting, so a CurrentWizardStep
            // listener hears each step as it is stored.
            set { base.CurrentWizardStep = value; hubClient.SystemConfigValueChanged(SystemConfigKey.CurrentWizardStep); }
        }

        public override int CiscoTelnetTimeout
        {
            set { base.CiscoTelnetTimeout = value; hubClient.SystemConfigValueChanged(SystemConfigKey.CiscoTelnetTimeout); }
        }

        // TeamSign IP Address
        public override IPAddress IP_TeamSign
        {
            // A null IPAddress is handed to the base unchanged, and the notice is sent unless the
            // base throws; this layer checks nothing.
            set { base.IP_TeamSign = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_TeamSign); }
        }

        // TeamSign TCPUDPPort
        public override int TeamSignPort
        {
            // Ports are plain int and this layer has no range check, so values outside 0 to 65535
            // are passed to the base as given.
            set { base.TeamSignPort = value; hubClient.SystemConfigValueChanged(SystemConfigKey.TeamSignPort); }
        }

        // Router Login
        public override string RouterLogin
        {
            set { base.RouterLogin = value; hubClient.SystemConfigValueChanged(SystemConfigKey.RouterLogin); }
        }

        // Router Password
        public override string RouterPassword
        {
            set { base.RouterPassword = value; hubClient.SystemConfigValueChanged(SystemConfigKey.RouterPassword); }
        }

        // Router IP Address
        public override IPAddress IP_Router
        {
            set { base.IP_Router = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_Router); }
        }

        // Router Port
        public override int RouterPort
        {
            set { base.RouterPort = value; hubClient.SystemConfigValueChanged(SystemConfigKey.RouterPort); }
        }

        // Score Switch IP Address
        public override IPAddress IP_ScoreSwitch
        {
            set { base.IP_ScoreSwitch = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_ScoreSwitch); }
        }

        // Score Switch Login
        public override string ScoreSwitchLogin
        {
            set { base.ScoreSwitchLogin = value; hubClient.SystemConfigValueChanged(SystemConfigKey.ScoreSwitchLogin); }
        }

        // Score Switch Password
        public override string ScoreSwitchPassword
        {
            set { base.ScoreSwitchPassword = value; hubClient.SystemConfigValueChanged(SystemConfigKey.ScoreSwitchPassword); }
        }

        // Score Switch Port Telnet
        public override int ScoreSwitchPortTelnet
        {
            set { base.ScoreSwitchPortTelnet = value; hubClient.SystemConfigValueChanged(SystemConfigKey.ScoreSwitchPortTelnet); }
        }

        // Smart Router Login
        public override string SmartRouterLogin
        {
            // The SmartRouter login, password, address and SSH port each have their own key. The
            // SmartRouter_ config properties in the last region use a separate set of keys.
            set { base.SmartRouterLogin = value; hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouterLogin); }
        }

        // Smart Router Password
        public override string SmartRouterPassword
        {
            set { base.SmartRouterPassword = value; hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouterPassword); }
        }

        // Smart Router IP Address
        public override IPAddress IP_SmartRouter
        {
            set { base.IP_SmartRouter = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_SmartRouter); }
        }

        // Smart Router SSH Port
        public override int SmartRouterPortSSH
        {
            set { base.SmartRouterPortSSH = value; hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouterPortSSH); }
        }

        // Access Point Login
        public override string AccessPointLogin
        {
            set { base.AccessPointLogin = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPointLogin); }
        }

        // Access Point Password
        public override string AccessPointPassword
        {
            set { base.AccessPointPassword = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPointPassword); }
        }

        public override string AccessPoint_2pt4_SSID
        {
            // The SSID and the WPA key have separate notices, so changing both the network name
            // and the key sends two.
            set { base.AccessPoint_2pt4_SSID = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPoint_2pt4_SSID); }
        }

        public override string AccessPoint_2pt4_WPAKey
        {
            // Only the key goes into the notice, not the WPA key itself.
            set { base.AccessPoint_2pt4_WPAKey = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPoint_2pt4_WPAKey); }
        }

        public override AccessPointChannelsType_24GHz AccessPoint24Channel
        {
            // The key is AccessPoint_24_Channel, spelled differently from the property.
            set { base.AccessPoint24Channel = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPoint_24_Channel); }
        }

        public override AccessPointChannelsType_5GHz AccessPoint5Channel
        {
            set { base.AccessPoint5Channel = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPoint_5_Channel); }
        }

        public override AccessPointFrequenciesType_5GHz AccessPoint5Width
        {
            // Announced under AccessPoint_5_Width.
            set { base.AccessPoint5Width = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPoint_5_Width); }
        }

        public override bool AccessPoint_FieldWifiEnabled
        {
            set { base.AccessPoint_FieldWifiEnabled = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPoint_FieldWifiEnabled); }
        }

        public override bool AccessPoint_FieldWifiUseDefaults
        {
            // Listeners get only the key, so they must read the value back to learn which way it
            // was set.
            set { base.AccessPoint_FieldWifiUseDefaults = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPoint_FieldWifiUseDefaults); }
        }

        // Access Point IP Address
        public override IPAddress IP_AccessPoint
        {
            set { base.IP_AccessPoint = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_AccessPoint); }
        }

        // Access Point Port (Telnet)
        public override int AccessPointPortTelnet
        {
            set { base.AccessPointPortTelnet = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPointPortTelnet); }
        }

        // Access Point Port (SSH)
        public override int AccessPointPortSSH
        {
            set { base.AccessPointPortSSH = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPointPortSSH); }
        }

        // Access Point Minmum Rates
        public override AccessPointMinRates AccessPointMinRate
        {
            // This is announced under AccessPointMinimumRate.
            set { base.AccessPointMinRate = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AccessPointMinimumRate); }
        }

        public override FieldAPTypes FieldAPType
        {
            // FieldAPType, RouterType and TeamSignHWType are each announced under a key with the
            // same name as the property.
            set { base.FieldAPType = value; hubClient.SystemConfigValueChanged(SystemConfigKey.FieldAPType); }
        }

        // Router Type
        public override RouterTypes RouterType
        {
            set { base.RouterType = value; hubClient.SystemConfigValueChanged(SystemConfigKey.RouterType); }
        }

        // Team Sign Type
        public override TeamSignHWTypes TeamSignHWType
        {
            set { base.TeamSignHWType = value; hubClient.SystemConfigValueChanged(SystemConfigKey.TeamSignHWType); }
        }

        public override TeamSignTimeFormat TeamSignTimeFormat
        {
            set { base.TeamSignTimeFormat = value; hubClient.SystemConfigValueChanged(SystemConfigKey.TeamSignTimeFormat); }
        }

        // PLC Interface Type
        public override PLCInterfaceType PLCInterfaceType
        {
            set { base.PLCInterfaceType = value; hubClient.SystemConfigValueChanged(SystemConfigKey.PLCInterfaceType); }
        }

        // PLC IP Address
        public override IPAddress IP_PLC
        {
            set { base.IP_PLC = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_PLC); }
        }

        // ArenaStack IP Address
        public override IPAddress IP_ArenaStack
        {
            set { base.IP_ArenaStack = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_ArenaStack); }
        }

        // BlueStratix8000 IP Address
        public override IPAddress IP_BlueStratix8000
        {
            // Each of the blue, red and spare device addresses has its own key, so changing one
            // never announces another.
            set { base.IP_BlueStratix8000 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_BlueStratix8000); }
        }

        // BlueStratix5400 IP Address
        public override IPAddress IP_BlueStratix5400
        {
            set { base.IP_BlueStratix5400 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_BlueStratix5400); }
        }

        // BlueArmorBlock IP Address
        public override IPAddress IP_BlueArmorBlock
        {
            set { base.IP_BlueArmorBlock = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_BlueArmorBlock); }
        }

        // RedStratix8000 IP Address
        public override IPAddress IP_RedStratix8000
        {
            set { base.IP_RedStratix8000 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_RedStratix8000); }
        }

        // RedStratix5400 IP Address
        public override IPAddress IP_RedStratix5400
        {
            set { base.IP_RedStratix5400 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_RedStratix5400); }
        }

        // RedArmorBlock IP Address
        public override IPAddress IP_RedArmorBlock
        {
            set { base.IP_RedArmorBlock = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_RedArmorBlock); }
        }

        // SpareStratix8000 IP Address
        public override IPAddress IP_SpareStratix8000
        {
            set { base.IP_SpareStratix8000 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_SpareStratix8000); }
        }

        // SpareStratix5400 IP Address
        public override IPAddress IP_SpareStratix5400
        {
            set { base.IP_SpareStratix5400 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_SpareStratix5400); }
        }

        // SpareArmorBlock IP Address
        public override IPAddress IP_SpareArmorBlock
        {
            set { base.IP_SpareArmorBlock = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_SpareArmorBlock); }
        }

        // RED DS 1 IP Address
        public override IPAddress IP_RedDS1
        {
            set { base.IP_RedDS1 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_RedDS1); }
        }

        // RED DS 2 IP Address
        public override IPAddress IP_RedDS2
        {
            set { base.IP_RedDS2 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_RedDS2); }
        }

        // BLUE DS 1 IP Address
        public override IPAddress IP_BlueDS1
        {
            set { base.IP_BlueDS1 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_BlueDS1); }
        }

        // BLUE DS 2 IP Address
        public override IPAddress IP_BlueDS2
        {
            set { base.IP_BlueDS2 = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_BlueDS2); }
        }

        // Driver Lights Red A
        public override IPAddress IP_DriverLightsRedA
        {
            // The four driver light addresses and the default spare are announced under
            // IP_LightsDriver keys, which reverse the word order of the property names; for
            // example, IP_DriverLightsRedA sends IP_LightsDriverRedA.
            set { base.IP_DriverLightsRedA = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_LightsDriverRedA); }
        }

        // Driver Lights Red B
        public override IPAddress IP_DriverLightsRedB
        {
            set { base.IP_DriverLightsRedB = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_LightsDriverRedB); }
        }

        // Driver Lights Blue A
        public override IPAddress IP_DriverLightsBlueA
        {
            set { base.IP_DriverLightsBlueA = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_LightsDriverBlueA); }
        }

        // Driver Lights Blue B
        public override IPAddress IP_DriverLightsBlueB
        {
            set { base.IP_DriverLightsBlueB = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_LightsDriverBlueB); }
        }

        // Driver Lights Default Spare
        public override IPAddress IP_DriverLightsDefaultSpare
        {
            set { base.IP_DriverLightsDefaultSpare = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_LightsDriverDefaultSpare); }
        }

        // Sprare Mini SCC Hardware IP Address
        public override IPAddress IP_FieldHardware_SpareMiniScc
        {
            // Announced under IP_SpareMiniScc, without the FieldHardware part of the property
            // name.
            set { base.IP_FieldHardware_SpareMiniScc = value; hubClient.SystemConfigValueChanged(SystemConfigKey.IP_SpareMiniScc); }
        }

        public override AuxIOConfigType AuxHubConfig
        {
            set { base.AuxHubConfig = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AuxHubConfig); }
        }

        public override int? OverrideThresholdCargoBonusLong
        {
            // Nullable: assigning null is passed to the base and still announced, so a listener
            // reading the value back can get null.
            set { base.OverrideThresholdCargoBonusLong = value; hubClient.SystemConfigValueChanged(SystemConfigKey.OverrideThresholdCargoBonusLong); }
        }
        public override int? OverrideThresholdCargoAuto
        {
            set { base.OverrideThresholdCargoAuto = value; hubClient.SystemConfigValueChanged(SystemConfigKey.OverrideThresholdCargoAuto); }
        }
        public override int? OverrideThresholdCargoBonusShort
        {
            set { base.OverrideThresholdCargoBonusShort = value; hubClient.SystemConfigValueChanged(SystemConfigKey.OverrideThresholdCargoBonusShort); }
        }

        // Azure Endpoint
        public override string AzureStorageEndpoint
        {
            set { base.AzureStorageEndpoint = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AzureStorageEndpoint); }
        }

        // Azure Account Name
        public override string AzureAccountName
        {
            set { base.AzureAccountName = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AzureAccountName); }
        }

        // Azure Account Key
        public override string AzureAccountKey
        {
            // Like the passwords, the account key reaches the hub only as the key name
            // AzureAccountKey.
            set { base.AzureAccountKey = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AzureAccountKey); }
        }

        public override bool SyncWithAzure
        {
            set { base.SyncWithAzure = value; hubClient.SystemConfigValueChanged(SystemConfigKey.SyncWithAzure); }
        }

        public override DateTime? TimeOfLastDataDownload
        {
            // Announced under AzureTimeLastDataDownload; a null DateTime? is stored and announced
            // like any other value.
            set { base.TimeOfLastDataDownload = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AzureTimeLastDataDownload); }
        }

        public override int MissedDSReceivePacketAlertCount
        {
            set { base.MissedDSReceivePacketAlertCount = value; hubClient.SystemConfigValueChanged(SystemConfigKey.MissedDSReceivePacketAlertCount); }
        }

        public override int InititalDSReceiveWatchdogCount
        {
            set { base.InititalDSReceiveWatchdogCount = value; hubClient.SystemConfigValueChanged(SystemConfigKey.InititalDSReceiveWatchdogCount); }
        }

        public override int DSUDPReceivePort
        {
            // The DS receive port, send port and TCP listen port are separate keys, so swapping
            // two ports takes two assignments and sends two notices.
            set { base.DSUDPReceivePort = value; hubClient.SystemConfigValueChanged(SystemConfigKey.DSUDPReceivePort); }
        }

        public override int DSUDPSendPort
        {
            set { base.DSUDPSendPort = value; hubClient.SystemConfigValueChanged(SystemConfigKey.DSUDPSendPort); }
        }

        public override int DSTCPListenPort
        {
            set { base.DSTCPListenPort = value; hubClient.SystemConfigValueChanged(SystemConfigKey.DSTCPListenPort); }
        }

        public override FieldTypes FieldType
        {
            set { base.FieldType = value; hubClient.SystemConfigValueChanged(SystemConfigKey.FieldType); }
        }

        public override string USBDatabaseBackupDirectory
        {
            // The next property (the hard disk one) is announced under DatabaseBackupRoot.
            set { base.USBDatabaseBackupDirectory = value; hubClient.SystemConfigValueChanged(SystemConfigKey.USBDatabaseBackupDirectory); }
        }

        public override string HDDDatabaseBackupDirectory
        {
            set { base.HDDDatabaseBackupDirectory = value; hubClient.SystemConfigValueChanged(SystemConfigKey.DatabaseBackupRoot); }
        }

        public override AuxSCCConfigType AuxSCCConfig
        {
            set { base.AuxSCCConfig = value; hubClient.SystemConfigValueChanged(SystemConfigKey.AuxSCCConfig); }
        }

        public override MatchMakerTypes MatchMakerConfig
        {
            set { base.MatchMakerConfig = value; hubClient.SystemConfigValueChanged(SystemConfigKey.MatchMakerConfig); }
        }

        public override string PrimaryFieldConnectionString
        {
            // Each of the three field connection strings has its own key, so a listener knows
            // which one changed without comparing values.
            set { base.PrimaryFieldConnectionString = value; hubClient.SystemConfigValueChanged(SystemConfigKey.PrimaryFieldConnectionString); }
        }

        public override string SecondaryFieldConnectionString
        {
            set { base.SecondaryFieldConnectionString = value; hubClient.SystemConfigValueChanged(SystemConfigKey.SecondaryFieldConnectionString); }
        }

        public override string PracticeFieldConnectionString
        {
            set { base.PracticeFieldConnectionString = value; hubClient.SystemConfigValueChanged(SystemConfigKey.PracticeFieldConnectionString); }
        }

        #region IDisposable Support
        public void Dispose()
        {
            // Releases the hub subscription, then tells the runtime to skip the finalizer, since
            // nothing is left for it to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path passes false, which releases nothing; the subscription is released
        /// only through the public Dispose.
        /// </summary>
        ~SettingsWithNotifyLocalDataService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The hub subscription is a managed object, so it is touched only when disposing is
            // true, never from the finalizer.
            if (disposing)
            {
                // A subclass that overrides Dispose(bool) must call this base method for the
                // subscription to be released.
                DisposeHubClientHandlers();
            }
        }
        #endregion

        #region SmartRouter User Config setters
        /// <summary>
        /// These setters follow the same store-then-notify order as the ones above. Each property
        /// is announced under the key of its setting (the _Config ones without "_Config").
        /// </summary>
        public override bool SmartRouter_UseDHCP
        {
            set
            {
                base.SmartRouter_UseDHCP = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_UseDHCP);
            }
        }

        public override bool SmartRouter_VpnEnabled
        {
            set
            {
                base.SmartRouter_VpnEnabled = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_VpnEnabled);
            }
        }

        public override string SmartRouter_VpnProfile
        {
            set
            {
                base.SmartRouter_VpnProfile = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_VpnProfile);
            }
        }

        public override string SmartRouter_IP_Config
        {
            set
            {
                base.SmartRouter_IP_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_IP);
            }
        }

        public override string SmartRouter_Subnet_Config
        {
            set
            {
                base.SmartRouter_Subnet_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_Subnet);
            }
        }

        public override string SmartRouter_NS1_Config
        {
            set
            {
                base.SmartRouter_NS1_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_NS1);
            }
        }

        public override string SmartRouter_NS2_Config
        {
            set
            {
                base.SmartRouter_NS2_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_NS2);
            }
        }

        public override string SmartRouter_Gateway_Config
        {
            set
            {
                base.SmartRouter_Gateway_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.SmartRouter_Gateway);
            }
        }

        public override bool InternalRouter_UseDHCP
        {
            set
            {
                // InternalRouter settings use keys separate from the SmartRouter_ ones, so a
                // listener on SmartRouter_UseDHCP is not called for InternalRouter_UseDHCP.
                base.InternalRouter_UseDHCP = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.InternalRouter_UseDHCP);
            }
        }

        public override string InternalRouter_IP_Config
        {
            set
            {
                base.InternalRouter_IP_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.InternalRouter_IP);
            }
        }

        public override string InternalRouter_Subnet_Config
        {
            set
            {
                base.InternalRouter_Subnet_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.InternalRouter_Subnet);
            }
        }

        public override string InternalRouter_NS1_Config
        {
            set
            {
                base.InternalRouter_NS1_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.InternalRouter_NS1);
            }
        }

        public override string InternalRouter_NS2_Config
        {
            set
            {
                base.InternalRouter_NS2_Config = value;
                hubClient.SystemConfigValueChanged(SystemConfigKey.InternalRouter_NS2);
            }
        }

        public override string InternalRouter_Gateway_Config
        {
            set
            {
                base.InternalRouter_Gateway_Config = value;
                // A base setting that has no override in this class is stored without any notice,
                // so only settings overridden here ever reach hub listeners.
                hubClient.SystemConfigValueChanged(SystemConfigKey.InternalRouter_Gateway);
            }
        }
        #endregion
    }
}
