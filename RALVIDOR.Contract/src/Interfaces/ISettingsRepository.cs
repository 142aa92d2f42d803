/*
 * Declares a settings store covering match timing, network addresses and device credentials, field
 * scoring and motor overrides, Azure sync, database connection strings and per-configuration
 * audience display options. Almost every value is a get/set property. The audience display options
 * are instead Get/Set method pairs keyed by a configuration id string. A few members perform
 * actions rather than hold values: API authorization lookup, schedule truncation, audience reset
 * and a full system backup.
 */
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System;
using System.Net;
using System.Security;

namespace RALVIDOR.Contract.Interfaces
{
    public interface ISettingsRepository
    {
        string USBDatabaseBackupDirectory { get; set; }
        string HDDDatabaseBackupDirectory { get; set; }
        AuxSCCConfigType AuxSCCConfig { get; set; }
        MatchMakerTypes MatchMakerConfig { get; set; }
        string BackgroundVideoMessage { get; set; }
        VideoSwitchOptions VideoSwitchOption { get; set; }

        /// <summary>
        /// Unlike the surrounding properties, this is a lookup. It takes a user name, a GUID
        /// authorization key and the calling app type, and returns one ApiAuthorizationType value
        /// for the three together.
        /// </summary>
        ApiAuthorizationType GetApiUserAndStatus(string username, Guid authorizationKey, AppTypes appType);

        /// <summary>
        /// Smart router addressing is held as plain strings, unlike the IPAddress-typed IP_*
        /// members further down. The group lines up with ISmartRouterConfiguration: UseDHCP
        /// corresponds to the choice between SetExternalAccessAsDHCP and SetExternalAccessNoDHCP.
        /// The VPN pair is passed to both of those methods, and the IP, subnet, two name servers
        /// and gateway are passed only to the no-DHCP form.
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
        /// The internal router group has the same DHCP flag and string addressing fields as the
        /// smart router group, but no VPN settings.
        /// </summary>
        bool InternalRouter_UseDHCP { get; set; }
        string InternalRouter_IP_Config { get; set; }
        string InternalRouter_Subnet_Config { get; set; }
        string InternalRouter_NS1_Config { get; set; }
        string InternalRouter_NS2_Config { get; set; }
        string InternalRouter_Gateway_Config { get; set; }

        /// <summary>
        /// CurrentSeasonYear has no setter, so it cannot be changed through this interface.
        /// </summary>
        int CurrentSeasonYear { get; }
        string RALVIDORInstallersPath { get; set; }
        TestRobotsGroupType TestRobotsGroup { get; set; }
        /// <summary>
        /// Period lengths are ushort, so each lies between 0 and 65535 in whatever unit the
        /// implementation uses. AutoTime, TeleopTime, TimeoutTime and the two sensor delays each
        /// have a read-only Default counterpart. The transition time and the three warning times
        /// have none.
        /// </summary>
        ushort AutoTime { get; set; }
        ushort DefaultAutoTime { get; }
        ushort TeleopTime { get; set; }
        ushort DefaultTeleopTime { get; }
        ushort AutoTeleopTransitionTime { get; set; }
        ushort Warning1Time { get; set; }
        ushort Warning2Time { get; set; }
        ushort TimeoutWarning1Time { get; set; }
        ushort TimeoutTime { get; set; }
        ushort DefaultTimeoutTime { get; }
        ushort SensorDelayAuto { get; set; }
        ushort DefaultSensorDelayAuto { get; }
        ushort SensorDelayMatch { get; set; }
        ushort DefaultSensorDelayMatch { get; }

        int CurrentWizardStep { get; set; }

        int MissedDSReceivePacketAlertCount { get; set; }

        int InititalDSReceiveWatchdogCount { get; set; }

        /// <summary>
        /// Driver station traffic uses three separately settable ports: one for UDP receive, one
        /// for UDP send and one TCP listen port.
        /// </summary>
        int DSUDPReceivePort { get; set; }
        int DSUDPSendPort { get; set; }
        int DSTCPListenPort { get; set; }

        int CiscoTelnetTimeout { get; set; }

        IPAddress IP_TeamSign { get; set; }
        int TeamSignPort { get; set; }

        /// <summary>
        /// Credentials for the router, score switch, smart router and access point are plain string
        /// get/set properties, whereas SettingsPassword and FTAPassword further down are read-only
        /// SecureString values.
        /// </summary>
        string RouterLogin { get; set; }

        string RouterPassword { get; set; }

        IPAddress IP_Router { get; set; }

        int RouterPort { get; set; }

        IPAddress IP_ScoreSwitch { get; set; }

        string ScoreSwitchLogin { get; set; }

        string ScoreSwitchPassword { get; set; }

        int ScoreSwitchPortTelnet { get; set; }

        string SmartRouterLogin { get; set; }

        string SmartRouterPassword { get; set; }

        IPAddress IP_SmartRouter { get; set; }

        int SmartRouterPortSSH { get; set; }

        string AccessPointLogin { get; set; }

        string AccessPointPassword { get; set; }

        /// <summary>
        /// Only AccessPoint_2pt4 has SSID and WPA key members. AccessPoint5 has both a channel and
        /// a width, while AccessPoint24 has only a channel.
        /// </summary>
        string AccessPoint_2pt4_SSID { get; set; }

        string AccessPoint_2pt4_WPAKey { get; set; }

        int AccessPoint24Channel { get; set; }

        int AccessPoint5Channel { get; set; }

        int AccessPoint5Width { get; set; }

        bool AccessPointFieldWifiEnabled { get; set; }

        bool AccessPointFieldWifiUseDefaults { get; set; }

        IPAddress IP_AccessPoint { get; set; }

        int AccessPointPortTelnet { get; set; }

        int AccessPointPortSSH { get; set; }

        AccessPointMinRates AccessPointMinRate { get; set; }

        FieldAPTypes FieldAPType { get; set; }

        RouterTypes RouterType { get; set; }

        /// <summary>
        /// Field device addresses, including the Red, Blue and Spare switch and armor block sets
        /// and two driver station addresses per alliance, are typed as IPAddress rather than
        /// string, so any text parsing happens before a setter is called.
        /// </summary>
        IPAddress IP_PLC { get; set; }

        IPAddress IP_ArenaStack { get; set; }

        IPAddress IP_BlueStratix8000 { get; set; }

        IPAddress IP_BlueStratix5400 { get; set; }

        IPAddress IP_BlueArmorBlock { get; set; }

        IPAddress IP_RedStratix8000 { get; set; }

        IPAddress IP_RedStratix5400 { get; set; }

        IPAddress IP_RedArmorBlock { get; set; }

        IPAddress IP_SpareStratix8000 { get; set; }

        IPAddress IP_SpareStratix5400 { get; set; }

        IPAddress IP_SpareArmorBlock { get; set; }

        IPAddress IP_RedDS1 { get; set; }

        IPAddress IP_RedDS2 { get; set; }

        IPAddress IP_BlueDS1 { get; set; }

        IPAddress IP_BlueDS2 { get; set; }

        TeamSignHWTypes TeamSignHWType { get; set; }

        TeamSignTimeFormat TeamSignTimeFormat { get; set; }

        PLCInterfaceType PLCInterfaceType { get; set; }

        /// <summary>
        /// SignalR timings are plain ints with no unit in the type. Client and server each have
        /// their own handshake timeout.
        /// </summary>
        int SignalRClientTimeoutInterval { get; set; }
        int SignalRServerHandshakeTimeout { get; set; }
        int SignalRKeepAliveInterval { get; set; }
        bool SignalREnableDetailedErrors { get; set; }
        int SignalRServerTimeout { get; set; }
        int SignalRClientHandshakeTimeout { get; set; }

        IPAddress IP_DriverLightsRedA { get; set; }
        IPAddress IP_DriverLightsRedB { get; set; }
        IPAddress IP_DriverLightsBlueA { get; set; }
        IPAddress IP_DriverLightsBlueB { get; set; }
        IPAddress IP_DriverLightsDefaultSpare { get; set; }
        IPAddress IP_SpareMiniScc { get; set; }

        AuxIOConfigType AuxHubConfig { get; set; }

        /// <summary>
        /// Each nullable override pairs with a read-only, non-nullable Default member with the same
        /// suffix, so null can be told apart from every real value, including zero. The same
        /// Override/Default pairing repeats for the motor pulse settings and for manual scoring
        /// below.
        /// </summary>
        int? OverrideThreshold_CargoBonus_Long { get; set; }
        int? OverrideThreshold_CargoAuto { get; set; }
        int? OverrideThreshold_CargoBonus_Short { get; set; }

        int DefaultThreshold_CargoBonus_Long { get; }
        int DefaultThreshold_CargoAuto { get; }
        int DefaultThreshold_CargoBonus_Short { get; }

        bool? OverrideLowerMotorPulse { get; set; }
        bool? OverrideUpperMotorPulse { get; set; }
        int? OverridePulseDurationOn { get; set; }
        int? OverridePulseDurationOff { get; set; }
        int? OverrideFieldTestMotorDuration { get; set; }

        bool DefaultLowerMotorPulse { get; }
        bool DefaultUpperMotorPulse { get; }
        int DefaultPulseDurationOn { get; }
        int DefaultPulseDurationOff { get; }
        int DefaultFieldTestMotorDuration { get; }

        bool DefaultUseManualScoring { get; }
        bool? OverrideUseManualScoring { get; set; }

        /// <summary>
        /// Azure Storage account details. SyncWithAzure is a separate flag, so the endpoint, name
        /// and key can be stored while syncing is off.
        /// </summary>
        string AzureStorageEndpoint { get; set; }
        string AzureAccountName { get; set; }
        string AzureAccountKey { get; set; }
        bool SyncWithAzure { get; set; }

        /// <summary>
        /// Nullable, so a state with no recorded download time can be represented.
        /// </summary>
        DateTime? TimeOfLastDataDownload { get; set; }

        /// <summary>
        /// Takes an event id, a tournament level, a top match number and a dictionary keyed by GUID
        /// with int values. The parameter name marks the match bound as inclusive, so a bound of 10
        /// still covers match 10.
        /// </summary>
        void TruncateScheduleForTeam(Guid RALVIDOREventIdParam, Common.Base.Enums.TournamentLevel tourneyLevelParam, int maxMatchNumberInclusive, System.Collections.Generic.Dictionary<System.Guid, int> teamAndMatches);
        FieldTypes FieldType { get; set; }

        /// <summary>
        /// There is one connection string per field role (primary, secondary, practice), set
        /// independently of FieldType.
        /// </summary>
        string PrimaryFieldConnectionString { get; set; }

        string SecondaryFieldConnectionString { get; set; }

        string PracticeFieldConnectionString { get; set; }

        /// <summary>
        /// Both passwords have getters only, so they cannot be replaced through this interface.
        /// OverrideSettingsPassword accepts a null event id and also returns a SecureString.
        /// </summary>
        SecureString SettingsPassword { get; }
        SecureString FTAPassword { get; }
        SecureString OverrideSettingsPassword(Guid? RALVIDOREventId);

        /// <summary>
        /// From here on, audience settings are stored per configuration id string. Every Get/Set
        /// pair takes that id first, and this reset method takes the same id.
        /// </summary>
        void ResetDefaultAudienceConfiguration(String configIdParam);

        AllianceHybridShowChromaType GetAllianceHybridShowChromaTypeSelector(String configIdParam);
        void SetAllianceHybridShowChromaTypeSelector(String configIdParam, AllianceHybridShowChromaType selectorParam);

        RealTimeScoringDisplayType GetRealTimeScoringDisplayType(String configIdParam);
        void SetRealTimeScoringDisplayType(String configIdParam, RealTimeScoringDisplayType displayParam);

        NDIModeType GetNDIModeType(String configIdParam);
        void SetNDIModeType(String configIdParam, NDIModeType mode);

        int GetNDIFrameGrabMsInterval(String configIdParam);
        void SetNDIFrameGrabMsInterval(String configIdParam, int interval);

        int GetNDIFrameRateNumerator(String configIdParam);
        void SetNDIFrameRateNumerator(String configIdParam, int numerator);

        RealTimeScoringHorizontalFlipSelectorType GetRealTimeScoringHorizontalFlipSelector(String configIdParam);
        void SetRealTimeScoringHorizontalFlipSelector(String configIdParam, RealTimeScoringHorizontalFlipSelectorType selectorParam);

        RealTimeScoringVerticalPositionSelectorType GetRealTimeScoringVerticalPositionSelector(String configIdParam);
        void SetRealTimeScoringVerticalPositionSelector(String configIdParam, RealTimeScoringVerticalPositionSelectorType selectorParam);

        AudienceAwardDisplayType GetAudienceAwardDisplayType(String configIdParam);
        void SetAudienceAwardDisplayType(String configIdParam, AudienceAwardDisplayType displayParam);

        AnimationRenderingType GetAnimationRenderingType(String configIdParam);
        void SetAnimationRenderingType(String configIdParam, AnimationRenderingType styleParam);

        String GetLanguageSelector(String configIdParam);
        void SetLanguageSelector(String configIdParam, String selectorParam);

        ScreenDisplays GetScreenDisplay(String configIdParam);
        void SetScreenDisplay(String configIdParam, ScreenDisplays screenDisplayParam);

        /// <summary>
        /// The colour uses the WPF System.Windows.Media.Color type, so implementations of this
        /// interface depend on WPF.
        /// </summary>
        System.Windows.Media.Color GetBackgroundGreenScreenColor(String configIdParam);
        void SetBackgroundGreenScreenColor(String configIdParam, System.Windows.Media.Color colorParam);

        Boolean GetAudienceCMPIsCenterScreen(String configIdParam);
        void SetAudienceCMPIsCenterScreen(String configIdParam, Boolean enabled);

        AudienceVideoBackgroundType GetAudienceBackgroundStyle(String configIdParam);
        void SetAudienceBackgroundStyle(String configIdParam, AudienceVideoBackgroundType styleParam);

        Contract.AudienceWindowCoords GetAudienceWindowCoords(String configIdParam);
        void SetAudienceWindowCoords(String configIdParam, Contract.AudienceWindowCoords coordsParam);

        /// <summary>
        /// The three AudienceOBSIntegration values (enabled flag, address and password) are
        /// independent per-configuration settings, and the password is a plain string.
        /// </summary>
        Boolean GetAudienceOBSIntegrationEnabled(String configIdParam);
        void SetAudienceOBSIntegrationEnabled(String configIdParam, Boolean enabled);

        String GetAudienceOBSIntegrationAddress(String configIdParam);
        void SetAudienceOBSIntegrationAddress(String configIdParam, String address);

        String GetAudienceOBSIntegrationPassword(String configIdParam);
        void SetAudienceOBSIntegrationPassword(String configIdParam, String password);

        /// <summary>
        /// Takes a destination path and an int timeout whose unit the signature does not fix.
        /// </summary>
        void FullBackupSystem(string path, int timeout);
    }
}
