using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System;
using System.Net;
using System.Security;
using System.Windows.Media;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Settings store; it mixes properties, Default counterparts and per-display get/set pairs.
    /// </summary>
    public interface ISettingsDataService
    {

        #region Volatile Settings

        /// <summary>
        /// Separate backup locations are kept for the USB drive and the hard disk.
        /// </summary>
        string USBDatabaseBackupDirectory { get; set; }
        string HDDDatabaseBackupDirectory { get; set; }

        AuxSCCConfigType AuxSCCConfig { get; set; }

        MatchMakerTypes MatchMakerConfig { get; set; }

        FieldAPTypes FieldAPType { get; set; }

        RouterTypes RouterType { get; set; }

        string BackgroundVideoMessage { get; set; }

        VideoSwitchOptions VideoSwitchOption { get; set; }

        /// <summary>
        /// The result depends on the user name, the key and the calling app type.
        /// </summary>
        ApiAuthorizationType AuthorizeApiRequest(string username, Guid authorizationKey, AppTypes appType);

        bool InOffSeasonTimeOfYear();

        string RALVIDORInstallersPath { get; set; }


        TestRobotsGroupType TestRobotsGroup { get; set; }

        TeamSignHWTypes TeamSignHWType { get; set; }

        TeamSignTimeFormat TeamSignTimeFormat { get; set; }

        PLCInterfaceType PLCInterfaceType { get; set; }

        /// <summary>
        /// This property is read-only.
        /// </summary>
        int CurrentSeasonYear { get; }

        /// <summary>
        /// Settings from here on hold the smart router's static addressing as strings, used when
        /// DHCP is off.
        /// </summary>
        bool SmartRouter_UseDHCP { get; set; }
        bool SmartRouter_VpnEnabled { get; set; }
        string SmartRouter_VpnProfile { get; set; }

        string SmartRouter_IP_Config { get; set; }

        string SmartRouter_Subnet_Config { get; set; }

        string SmartRouter_NS1_Config { get; set; }

        string SmartRouter_NS2_Config { get; set; }

        string SmartRouter_Gateway_Config { get; set; }

        /// <summary>
        /// Mirrors the SmartRouter_ group, but for the internal router and with no VPN settings.
        /// </summary>
        bool InternalRouter_UseDHCP { get; set; }

        string InternalRouter_IP_Config { get; set; }

        string InternalRouter_Subnet_Config { get; set; }

        string InternalRouter_NS1_Config { get; set; }

        string InternalRouter_NS2_Config { get; set; }

        string InternalRouter_Gateway_Config { get; set; }

        FieldTypes FieldType { get; set; }

        /// <summary>
        /// Each timing value that has a Default property can be set back to that fixed default.
        /// </summary>
        ushort AutoTime { get; set; }

        ushort DefaultAutoTime { get; }

        ushort TeleopTime { get; set; }

        ushort DefaultTeleopTime { get; }

        /// <summary>
        /// Seconds
        /// </summary>
        ushort AutoTeleopTransitionTime { get; set; }

        /// <summary>
        /// Seconds
        /// </summary>
        ushort Warning1Time { get; set; }

        /// <summary>
        /// Seconds
        /// </summary>
        ushort Warning2Time { get; set; }

        /// <summary>
        /// Seconds
        /// </summary>
        ushort TimeoutWarning1Time { get; set; }

        /// <summary>
        /// Seconds
        /// </summary>
        ushort TimeoutTime { get; set; }

        /// <summary>
        /// Seconds
        /// </summary>
        ushort DefaultTimeoutTime { get; }



        /// <summary>
        /// Game Specific
        /// </summary>
        ushort SensorDelayAuto { get; set; }
        /// <summary>
        /// Get-only counterpart that supplies the default sensor delay for the auto period.
        /// </summary>
        ushort DefaultSensorDelayAuto { get; }

        /// <summary>
        /// Game Specific
        /// </summary>
        ushort SensorDelayMatch { get; set; }
        /// <summary>
        /// Get-only counterpart that supplies the default sensor delay for the match.
        /// </summary>
        ushort DefaultSensorDelayMatch { get; }

        int CurrentWizardStep { get; set; }

        int MissedDSReceivePacketAlertCount { get; set; }

        /// <summary>
        /// The name's spelling is part of the interface; renaming it would break every implementer.
        /// </summary>
        int InititalDSReceiveWatchdogCount { get; set; }

        /// <summary>
        /// The driver-station ports are kept separately for UDP receive, UDP send and TCP listen.
        /// </summary>
        int DSUDPReceivePort { get; set; }

        int DSUDPSendPort { get; set; }

        int DSTCPListenPort { get; set; }

        /// <summary>
        /// The unit is not given anywhere in this interface.
        /// </summary>
        int CiscoTelnetTimeout { get; set; }

        IPAddress IP_TeamSign { get; set; }

        int TeamSignPort { get; set; }

        string RouterLogin { get; set; }

        /// <summary>
        /// Holds the router password as a plain string, unlike the prompt passwords, which are
        /// SecureString.
        /// </summary>
        string RouterPassword { get; set; }

        /// <summary>
        /// The internal default router, or the internal one paired with the external router
        /// (2 internal routers minimum in high-bandwidth networking applications)
        /// </summary>
        IPAddress IP_Router { get; set; }

        int RouterPort { get; set; }


        #region Networking
        /// <summary>
        /// Addresses and credentials for the score switch over Telnet.
        /// </summary>
        IPAddress IP_ScoreSwitch { get; set; }

        string ScoreSwitchLogin { get; set; }

        string ScoreSwitchPassword { get; set; }

        int ScoreSwitchPortTelnet { get; set; }

        #region SmartRouter
        /// <summary>
        /// This is the one that the fieldserver can see and bind itself to by network DNS
        /// 
        /// If not using the Router workflow, then expect to change all of these router
        /// fields associated with the external router.
        /// </summary>
        string SmartRouterLogin { get; set; }

        /// <summary>
        /// Used with SmartRouterPortSSH for SSH access.
        /// </summary>
        string SmartRouterPassword { get; set; }

        /// <summary>
        /// "Static" IP of external router in customer's network
        /// </summary>
        IPAddress IP_SmartRouter { get; set; }

        /// <summary>
        /// The smart router is reached over SSH, while the score switch is reached over Telnet.
        /// </summary>
        int SmartRouterPortSSH { get; set; }
        #endregion

        #region AccessPoint


        string AccessPointLogin { get; set; }

        string AccessPointPassword { get; set; }

        /// <summary>
        /// Just an example value in world where this is never set.  I hope?
        /// </summary>
        string AccessPoint_2pt4_SSID { get; set; }

        /// <summary>
        /// Just an example value in world where this is never set.  I hope?
        /// </summary>
        string AccessPoint_2pt4_WPAKey { get; set; }

        /// <summary>
        /// The 2.4 GHz channel, stored in the same enum that SetAPChannel_24GHz accepts.
        /// </summary>
        AccessPointChannelsType_24GHz AccessPoint24Channel { get; set; }

        AccessPointChannelsType_5GHz AccessPoint5Channel { get; set; }

        /// <summary>
        /// The 5 GHz width uses the same frequency enum that SetAPChannel_5GHz accepts.
        /// </summary>
        AccessPointFrequenciesType_5GHz AccessPoint5Width { get; set; }

        bool AccessPoint_FieldWifiEnabled { get; set; }

        /// <summary>
        /// Chooses between the default Wi-Fi enable call and the one that takes a custom SSID and
        /// key.
        /// </summary>
        bool AccessPoint_FieldWifiUseDefaults { get; set; }

        IPAddress IP_AccessPoint { get; set; }

        int AccessPointPortTelnet { get; set; }

        /// <summary>
        /// The access point has settings for both Telnet and SSH ports.
        /// </summary>
        int AccessPointPortSSH { get; set; }

        AccessPointMinRates AccessPointMinRate { get; set; }
        #endregion

        IPAddress IP_PLC { get; set; }

        IPAddress IP_ArenaStack { get; set; }

        /// <summary>
        /// One set of field hardware addresses is kept per alliance colour and one for spares.
        /// </summary>
        IPAddress IP_BlueStratix8000 { get; set; }

        IPAddress IP_BlueStratix5400 { get; set; }

        IPAddress IP_BlueArmorBlock { get; set; }

        IPAddress IP_RedStratix8000 { get; set; }

        IPAddress IP_RedStratix5400 { get; set; }

        IPAddress IP_RedArmorBlock { get; set; }



        IPAddress IP_SpareStratix8000 { get; set; }

        IPAddress IP_SpareStratix5400 { get; set; }

        IPAddress IP_SpareArmorBlock { get; set; }





        /// <summary>
        /// Assigned to team PC's on boot
        /// </summary>
        IPAddress IP_RedDS1 { get; set; }

        /// <summary>
        /// Assigned to team PC's on boot
        /// </summary>
        IPAddress IP_RedDS2 { get; set; }

        /// <summary>
        /// Assigned to team PC's on boot
        /// </summary>
        IPAddress IP_BlueDS1 { get; set; }

        /// <summary>
        /// Assigned to team PC's on boot
        /// </summary>
        IPAddress IP_BlueDS2 { get; set; }



        /// <summary>
        /// These settings cover the SignalR timeouts and keep-alive.
        /// </summary>
        int SignalRClientTimeoutInterval { get; set; }

        int SignalRServerHandshakeTimeout { get; set; }

        int SignalRKeepAliveInterval { get; set; }

        bool SignalREnableDetailedErrors { get; set; }

        int SignalRServerTimeout { get; set; }

        int SignalRClientHandshakeTimeout { get; set; }
        #endregion

        /// <summary>
        /// Driver lights have two addresses per alliance plus one default spare.
        /// </summary>
        IPAddress IP_DriverLightsRedA { get; set; }

        IPAddress IP_DriverLightsRedB { get; set; }

        IPAddress IP_DriverLightsBlueA { get; set; }

        IPAddress IP_DriverLightsBlueB { get; set; }

        IPAddress IP_DriverLightsDefaultSpare { get; set; }

        IPAddress IP_FieldHardware_SpareMiniScc { get; set; }

        /// <summary>
        /// AUX Config Type Selector
        /// (this is only needed if you're going to run the output hub, or an AuxONLY IO Panel)
        /// </summary>
        AuxIOConfigType AuxHubConfig { get; set; }


        #region Cargo Ship LaunchPad sensor defaults
        /// <summary>
        /// Default: 800
        /// </summary>
        int? OverrideThresholdCargoBonusLong { get; set; }

        /// <summary>
        /// Default: 750
        /// </summary>
        int? OverrideThresholdCargoAuto { get; set; }

        /// <summary>
        /// Default: 600
        /// </summary>
        int? OverrideThresholdCargoBonusShort { get; set; }

        /// <summary>
        /// 800
        /// </summary>
        int DefaultThreshold_CargoBonus_Long { get; }

        /// <summary>
        /// 750
        /// </summary>
        int DefaultThreshold_CargoAuto { get; }

        /// <summary>
        /// 600
        /// </summary>
        int DefaultThreshold_CargoBonus_Short { get; }
        #endregion



        #region Scorekeeping Pulse Acuator Settings
        /// <summary>
        /// (Setting this to false causes the system to send High electronically)
        /// </summary>
        bool? OverrideLowerMotorPulse { get; set; }

        /// <summary>
        /// (Setting this to false causes the system to send High electronically)
        /// </summary>
        bool? OverrideUpperMotorPulse { get; set; }

        /// <summary>
        /// Each nullable Override value has a get-only Default beside it.
        /// </summary>
        int?  OverridePulseDurationOn { get; set; }

        /// <summary>
        /// Default:  50
        /// </summary>
        int? OverridePulseDurationOff { get; set; }

        /// <summary>
        /// Default: 8000
        /// </summary>
        int? OverrideFieldTestMotorDuration { get; set; }

        /// <summary>
        /// The Default values pair with the nullable Override values above.
        /// </summary>
        bool DefaultLowerMotorPulse { get; }

        bool DefaultUpperMotorPulse { get; }

        int DefaultPulseDurationOn { get; }

        int DefaultPulseDurationOff { get; }

        int DefaultFieldTestMotorDuration { get; }




        /// <summary>
        /// Default: false
        /// </summary>
        bool DefaultUsingManualScoring { get; }

        /// <summary>
        /// If this is true, iDeal users get manual scoring instead of automated scoring.  Feature limited to Cargo Ship.
        /// </summary>
        bool? OverrideUsingManualScoring { get; set; }

        /// <summary>
        /// The Azure credentials are held as plain strings.
        /// </summary>
        string AzureStorageEndpoint { get; set; }

        string AzureAccountName { get; set; }

        string AzureAccountKey { get; set; }

        bool SyncWithAzure { get; set; }

        /// <summary>
        /// Null means no data download has been recorded.
        /// </summary>
        DateTime? TimeOfLastDataDownload { get; set; }



        /// <summary>
        /// Tarballs the entire RALVIDOR directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="timeout"></param>
        void FullBackupSystem(string path, int timeout);
        #endregion

        #endregion

        #region SmartPromptBox
        /// <summary>
        /// Get-only SecureStrings, kept apart from the setter-backed settings.
        /// </summary>
        SecureString SettingsPassword { get; }
        SecureString FTAPassword { get; }
        #endregion

        #region Time slice of enterprise sqlserver related to this RALVIDOREvent / Settings

        /// <summary>
        /// Override the OverridesPage FTC password with a per RALVIDOREvent password if
        /// a match is default off of a single non-default OverridesPage password (make
        /// sure it ALSO allows FTA to use the password)... (easy peasy)
        /// 
        /// That way, we have no-issues mixing FTC and FTA, and our customer
        /// never has to un-change their FTC password when RE server boots
        /// to a new event if they've had to make it back to default.
        /// 
        /// (added in off-season 2017)
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        SecureString OverrideSettingsPassword(Guid? RALVIDOREventId);

        /// <summary>
        /// Separate connection strings are kept for the primary, secondary and practice fields.
        /// </summary>
        string PrimaryFieldConnectionString { get; set; }

        string SecondaryFieldConnectionString { get; set; }

        string PracticeFieldConnectionString { get; set; }
        #endregion

        /// <summary>
        /// Only matches up to and including maxMatchNumberInclusive are considered; the dictionary
        /// maps each team id to an integer.
        /// </summary>
        void TruncateScheduleForTeam(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam, int maxMatchNumberInclusive, System.Collections.Generic.Dictionary<Guid, int> teamAndMatches);






        #region Alliance Hybrid Mode User Preferences
        /// <summary>
        /// The user preferences below are all stored per configuration id.
        /// </summary>
        AllianceHybridShowChromaType GetAllianceHybridShowChromaTypeSelector(string ConfigIdParam);

        void SetAllianceHybridShowChromaTypeSelector(string ConfigIdParam, AllianceHybridShowChromaType selectorParam);
        #endregion






        #region Audience Display Real Time Scoring Configuration
        RealTimeScoringDisplayType GetRealTimeScoringDisplayType(string configIdParam);
        void SetRealTimeScoringDisplayType(string configIdParam, RealTimeScoringDisplayType style);

        NDIModeType GetNDIModeType(string configIdParam);
        void SetNDIModeType(string configIdParam, NDIModeType mode);

        /// <summary>
        /// The interval is in milliseconds, as the name says.
        /// </summary>
        int GetNDIFrameGrabMsInterval(string configIdParam);
        void SetNDIFrameGrabMsInterval(string configIdParam, int interval);

        int GetNDIFrameRateNumerator(string configIdParam);
        void SetNDIFrameRateNumerator(string configIdParam, int numerator);

        RealTimeScoringHorizontalFlipSelectorType GetRealTimeScoringHorizontalFlipSelector(string configIdParam);
        void SetRealTimeScoringHorizontalFlipSelector(string configIdParam, RealTimeScoringHorizontalFlipSelectorType selectorParam);

        RealTimeScoringVerticalPositionSelectorType GetRealTimeScoringVerticalPositionSelector(string configIdParam);
        void SetRealTimeScoringVerticalPositionSelector(string configIdParam, RealTimeScoringVerticalPositionSelectorType selectorParam);
        #endregion

        #region Audience Display Awards Configuration
        AudienceAwardDisplayType GetAudienceAwardDisplayType(string configIdParam);
        void SetAudienceAwardDisplayType(string configIdParam, AudienceAwardDisplayType style);

        AnimationRenderingType GetAnimationRenderingType(string configIdParam);
        void SetAnimationRenderingType(string configIdParam, AnimationRenderingType style);
        #endregion

        #region Audience Language Configuration
        string GetLanguageSelector(string configIdParam);
        void SetLanguageSelector(string configIdParam, string selectorParam);
        #endregion

        #region Audience Display Layout Configuration
        /// <summary>
        /// Returns a single selection, which, in this case - derives the entire display layout "style" / "format" (e.g. - 2 Corners + Center Only, The CMP Config, Sidebars + 4 Corners, etc...)
        /// </summary>
        /// <param name="configIdParam"></param>
        /// <returns></returns>
        Base.Enums.ScreenDisplays GetScreenDisplay(string configIdParam);

        /// <summary>
        /// Takes the same ScreenDisplays enum that the getter returns.
        /// </summary>
        void SetScreenDisplay(string configIdParam, ScreenDisplays screenDisplayParam);

        Color GetBackgroundGreenScreenColor(string configIdParam);

        /// <summary>
        /// Uses the WPF Media Color type rather than System.Drawing.
        /// </summary>
        void SetBackgroundGreenScreenColor(string configIdParam, System.Windows.Media.Color colorParam);

        bool GetAudienceCmpIsCenterScreen(string configIdParam);

        void SetAudienceCmpIsCenterScreen(string configIdParam, bool boolParam);

        /// <summary>
        /// Tells the audience display whether to show a video background, solid color (we have a popular use case for that..),
        /// or the FIRST logo background (working on this one - we were out of time for 2017 program dev, but it's still a good idea!)
        /// </summary>
        /// <param name="configIdParam"></param>
        /// <returns></returns>
        AudienceVideoBackgroundType GetAudienceBackgroundStyle(string configIdParam);

        void SetAudienceBackgroundStyle(string configIdParam, AudienceVideoBackgroundType styleParam);

        /// <summary>
        /// Window coordinates are stored per configuration id.
        /// </summary>
        AudienceWindowCoords GetAudienceWindowCoords(string configIdParam);

        void SetAudienceWindowCoords(string configIdParam, AudienceWindowCoords coordsParam);

        /// <summary>
        /// Resets the audience settings for one configuration id.
        /// </summary>
        void ResetDefaultAudienceConfiguration(string configIdParam);
        
        // OBS NDI Integration
        bool GetAudienceOBSIntegrationEnabled(string configIdParam);

        void SetAudienceOBSIntegrationEnabled(string configIdParam, bool enabled);

        string GetAudienceOBSIntegrationAddress(string configIdParam);

        void SetAudienceOBSIntegrationAddress(string configIdParam, string address);

        /// <summary>
        /// Holds the OBS password as a plain string.
        /// </summary>
        string GetAudienceOBSIntegrationPassword(string configIdParam);

        void SetAudienceOBSIntegrationPassword(string configIdParam, string password);
        #endregion
    }
}
