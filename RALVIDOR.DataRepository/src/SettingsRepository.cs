using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using K = RALVIDOR.Common.Base.Enums.SystemConfigKey;

namespace RALVIDOR.DataRepository
{
    /// <summary>
    /// The system settings, each stored as a system configuration value under its SystemConfigKey
    /// (the audience settings also under the display's configuration id). A value never stored
    /// reads as its default.
    /// </summary>
    public class SettingsRepository : ISettingsRepository
    {
        protected Func<IFRCDbSystemContext> systemContextFactory;
        protected Func<IFRCDbEventContext> eventContextFactory;
        protected ILogger logger;

        public SettingsRepository(Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, ILogger<SettingsRepository> loggerParam)
        {
            systemContextFactory = systemContextFactoryParam;
            eventContextFactory = eventContextFactoryParam;
            logger = loggerParam;
        }

        #region Storage
        private T Sys<T>(Func<IFRCDbSystemContext, T> read)
        {
            using (var context = systemContextFactory())
            {
                return read(context);
            }
        }

        private void Sys(Action<IFRCDbSystemContext> write)
        {
            using (var context = systemContextFactory())
            {
                write(context);
            }
        }

        private string Str(K key, string id = "") => Sys(c => c.GetSystemConfigValueString(key, id));
        private void SetStr(K key, string value, string id = "") => Sys(c => c.SetSystemConfigValueString(key, id, value));
        private int? IntN(K key, string id = "") => Sys(c => c.GetSystemConfigValueInt32(key, id));
        private int Int(K key, int defaultValue = 0, string id = "") => IntN(key, id) ?? defaultValue;
        private void SetInt(K key, int? value, string id = "") => Sys(c => c.SetSystemConfigValueInt32(key, id, value));
        private ushort UShort(K key, ushort defaultValue = 0) => Sys(c => c.GetSystemConfigValueUInt16(key)) ?? defaultValue;
        private void SetUShort(K key, ushort value) => Sys(c => c.SetSystemConfigValueUInt16(key, value));
        private bool? BoolN(K key, string id = "") => Sys(c => c.GetSystemConfigValueBoolean(key, id));
        private void SetBool(K key, bool? value, string id = "") => Sys(c => c.SetSystemConfigValueBoolean(key, id, value));
        private T En<T>(K key, string id = "") where T : struct => (T)Enum.ToObject(typeof(T), Int(key, 0, id));
        private void SetEn<T>(K key, T value, string id = "") where T : struct => SetInt(key, Convert.ToInt32(value), id);
        // An address never stored reads as IPAddress.None (255.255.255.255): pinging it fails without
        // sending, so an absent device shows as not answering.
        private IPAddress IP(K key) => IPAddress.TryParse(Str(key) ?? string.Empty, out IPAddress address) ? address : IPAddress.None;
        private void SetIP(K key, IPAddress value) => SetStr(key, value?.ToString());

        private static SecureString Secure(string value)
        {
            if (value == null)
            {
                return null;
            }
            var secure = new SecureString();
            foreach (char c in value)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }
        #endregion

        #region General
        public string USBDatabaseBackupDirectory { get => Str(K.USBDatabaseBackupDirectory); set => SetStr(K.USBDatabaseBackupDirectory, value); }
        public string HDDDatabaseBackupDirectory { get => Str(K.DatabaseBackupRoot); set => SetStr(K.DatabaseBackupRoot, value); }
        public AuxSCCConfigType AuxSCCConfig { get => En<AuxSCCConfigType>(K.AuxSCCConfig); set => SetEn(K.AuxSCCConfig, value); }
        public MatchMakerTypes MatchMakerConfig { get => En<MatchMakerTypes>(K.MatchMakerConfig); set => SetEn(K.MatchMakerConfig, value); }
        public string BackgroundVideoMessage { get => Str(K.BackgroundVideoMessage); set => SetStr(K.BackgroundVideoMessage, value); }
        public VideoSwitchOptions VideoSwitchOption { get => En<VideoSwitchOptions>(K.VideoSwitchOption); set => SetEn(K.VideoSwitchOption, value); }

        /// <summary>
        /// The user's field API account decides: unknown name, other key, disabled, or no access to
        /// the app type.
        /// </summary>
        public ApiAuthorizationType GetApiUserAndStatus(string username, Guid authorizationKey, AppTypes appType)
        {
            List<FieldApiAuth> accounts = Sys(c => c.FieldApiAuths.Where(x => x.UserName == username).ToList());

            FieldApiAuth account = accounts.SingleOrDefault(x => x.AuthorizationKey == authorizationKey);
            if (!accounts.Any())
            {
                return ApiAuthorizationType.UserNotFound;
            }
            if (account == null)
            {
                return ApiAuthorizationType.UserFoundWrongToken;
            }
            if (!account.IsActive)
            {
                return ApiAuthorizationType.UserFoundAccountDisabled;
            }
            if (!string.Equals(account.AppType, appType.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return ApiAuthorizationType.UserFoundNoAppAccess;
            }
            return ApiAuthorizationType.UserFoundAndActive;
        }

        public int CurrentSeasonYear => Sys(c => c.Seasons.Where(x => x.IsActive).Select(x => (int?)x.Year).Max()) ?? DateTime.UtcNow.Year;
        public string RALVIDORInstallersPath { get => Str(K.RALVIDORInstallersPath); set => SetStr(K.RALVIDORInstallersPath, value); }
        public TestRobotsGroupType TestRobotsGroup { get => En<TestRobotsGroupType>(K.TestRobotsGroup); set => SetEn(K.TestRobotsGroup, value); }
        public int CurrentWizardStep { get => Int(K.CurrentWizardStep); set => SetInt(K.CurrentWizardStep, value); }
        public DateTime? TimeOfLastDataDownload
        {
            get => DateTime.TryParse(Str(K.AzureTimeLastDataDownload), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime time) ? time : (DateTime?)null;
            set => SetStr(K.AzureTimeLastDataDownload, value?.ToString("o", CultureInfo.InvariantCulture));
        }
        public FieldTypes FieldType { get => (FieldTypes)Int(K.FieldType, (int)FieldTypes.Primary); set => SetEn(K.FieldType, value); }
        public string PrimaryFieldConnectionString
        {
            get
            {
                string stored = Str(K.PrimaryFieldConnectionString);
                return string.IsNullOrEmpty(stored) ? "localhost" : stored;
            }
            set => SetStr(K.PrimaryFieldConnectionString, value);
        }
        public string SecondaryFieldConnectionString { get => Str(K.SecondaryFieldConnectionString); set => SetStr(K.SecondaryFieldConnectionString, value); }
        public string PracticeFieldConnectionString { get => Str(K.PracticeFieldConnectionString); set => SetStr(K.PracticeFieldConnectionString, value); }
        #endregion

        #region Routers
        public bool SmartRouter_UseDHCP { get => BoolN(K.SmartRouter_UseDHCP) ?? false; set => SetBool(K.SmartRouter_UseDHCP, value); }
        public bool SmartRouter_VpnEnabled { get => BoolN(K.SmartRouter_VpnEnabled) ?? false; set => SetBool(K.SmartRouter_VpnEnabled, value); }
        public string SmartRouter_VpnProfile { get => Str(K.SmartRouter_VpnProfile); set => SetStr(K.SmartRouter_VpnProfile, value); }
        public string SmartRouter_IP_Config { get => Str(K.SmartRouter_IP); set => SetStr(K.SmartRouter_IP, value); }
        public string SmartRouter_Subnet_Config { get => Str(K.SmartRouter_Subnet); set => SetStr(K.SmartRouter_Subnet, value); }
        public string SmartRouter_NS1_Config { get => Str(K.SmartRouter_NS1); set => SetStr(K.SmartRouter_NS1, value); }
        public string SmartRouter_NS2_Config { get => Str(K.SmartRouter_NS2); set => SetStr(K.SmartRouter_NS2, value); }
        public string SmartRouter_Gateway_Config { get => Str(K.SmartRouter_Gateway); set => SetStr(K.SmartRouter_Gateway, value); }
        public bool InternalRouter_UseDHCP { get => BoolN(K.InternalRouter_UseDHCP) ?? false; set => SetBool(K.InternalRouter_UseDHCP, value); }
        public string InternalRouter_IP_Config { get => Str(K.InternalRouter_IP); set => SetStr(K.InternalRouter_IP, value); }
        public string InternalRouter_Subnet_Config { get => Str(K.InternalRouter_Subnet); set => SetStr(K.InternalRouter_Subnet, value); }
        public string InternalRouter_NS1_Config { get => Str(K.InternalRouter_NS1); set => SetStr(K.InternalRouter_NS1, value); }
        public string InternalRouter_NS2_Config { get => Str(K.InternalRouter_NS2); set => SetStr(K.InternalRouter_NS2, value); }
        public string InternalRouter_Gateway_Config { get => Str(K.InternalRouter_Gateway); set => SetStr(K.InternalRouter_Gateway, value); }
        #endregion

        #region Match timing (seconds; the defaults are the season's match lengths)
        public ushort AutoTime { get => UShort(K.AutoTime, DefaultAutoTime); set => SetUShort(K.AutoTime, value); }
        public ushort DefaultAutoTime => 15;
        public ushort TeleopTime { get => UShort(K.TeleopTime, DefaultTeleopTime); set => SetUShort(K.TeleopTime, value); }
        public ushort DefaultTeleopTime => 135;
        public ushort AutoTeleopTransitionTime { get => UShort(K.AutoTeleopTransitionTime); set => SetUShort(K.AutoTeleopTransitionTime, value); }
        public ushort Warning1Time { get => UShort(K.Warning1Time); set => SetUShort(K.Warning1Time, value); }
        public ushort Warning2Time { get => UShort(K.Warning2Time); set => SetUShort(K.Warning2Time, value); }
        public ushort TimeoutWarning1Time { get => UShort(K.TimeoutWarning1Time); set => SetUShort(K.TimeoutWarning1Time, value); }
        public ushort TimeoutTime { get => UShort(K.TimeoutTime, DefaultTimeoutTime); set => SetUShort(K.TimeoutTime, value); }
        public ushort DefaultTimeoutTime => 360;
        public ushort SensorDelayAuto { get => UShort(K.SensorDelayAuto, DefaultSensorDelayAuto); set => SetUShort(K.SensorDelayAuto, value); }
        public ushort DefaultSensorDelayAuto => 0;
        public ushort SensorDelayMatch { get => UShort(K.SensorDelayMatch, DefaultSensorDelayMatch); set => SetUShort(K.SensorDelayMatch, value); }
        public ushort DefaultSensorDelayMatch => 0;
        #endregion

        #region Driver stations (the defaults are the driver station protocol's ports; a station is dropped after 2 s plus 3 missed 250 ms ticks)
        public int MissedDSReceivePacketAlertCount { get => Int(K.MissedDSReceivePacketAlertCount, 3); set => SetInt(K.MissedDSReceivePacketAlertCount, value); }
        public int InititalDSReceiveWatchdogCount { get => Int(K.InititalDSReceiveWatchdogCount, 8); set => SetInt(K.InititalDSReceiveWatchdogCount, value); }
        public int DSUDPReceivePort { get => Int(K.DSUDPReceivePort, 1160); set => SetInt(K.DSUDPReceivePort, value); }
        public int DSUDPSendPort { get => Int(K.DSUDPSendPort, 1121); set => SetInt(K.DSUDPSendPort, value); }
        public int DSTCPListenPort { get => Int(K.DSTCPListenPort, 1750); set => SetInt(K.DSTCPListenPort, value); }
        #endregion

        #region Field hardware
        public int CiscoTelnetTimeout { get => Int(K.CiscoTelnetTimeout); set => SetInt(K.CiscoTelnetTimeout, value); }
        public IPAddress IP_TeamSign { get => IP(K.IP_TeamSign); set => SetIP(K.IP_TeamSign, value); }
        public int TeamSignPort { get => Int(K.TeamSignPort); set => SetInt(K.TeamSignPort, value); }
        public string RouterLogin { get => Str(K.RouterLogin); set => SetStr(K.RouterLogin, value); }
        public string RouterPassword { get => Str(K.RouterPassword); set => SetStr(K.RouterPassword, value); }
        public IPAddress IP_Router { get => IP(K.IP_Router); set => SetIP(K.IP_Router, value); }
        public int RouterPort { get => Int(K.RouterPort); set => SetInt(K.RouterPort, value); }
        public IPAddress IP_ScoreSwitch { get => IP(K.IP_ScoreSwitch); set => SetIP(K.IP_ScoreSwitch, value); }
        public string ScoreSwitchLogin { get => Str(K.ScoreSwitchLogin); set => SetStr(K.ScoreSwitchLogin, value); }
        public string ScoreSwitchPassword { get => Str(K.ScoreSwitchPassword); set => SetStr(K.ScoreSwitchPassword, value); }
        public int ScoreSwitchPortTelnet { get => Int(K.ScoreSwitchPortTelnet); set => SetInt(K.ScoreSwitchPortTelnet, value); }
        public string SmartRouterLogin { get => Str(K.SmartRouterLogin); set => SetStr(K.SmartRouterLogin, value); }
        public string SmartRouterPassword { get => Str(K.SmartRouterPassword); set => SetStr(K.SmartRouterPassword, value); }
        public IPAddress IP_SmartRouter { get => IP(K.IP_SmartRouter); set => SetIP(K.IP_SmartRouter, value); }
        public int SmartRouterPortSSH { get => Int(K.SmartRouterPortSSH); set => SetInt(K.SmartRouterPortSSH, value); }
        public string AccessPointLogin { get => Str(K.AccessPointLogin); set => SetStr(K.AccessPointLogin, value); }
        public string AccessPointPassword { get => Str(K.AccessPointPassword); set => SetStr(K.AccessPointPassword, value); }
        public string AccessPoint_2pt4_SSID { get => Str(K.AccessPoint_2pt4_SSID); set => SetStr(K.AccessPoint_2pt4_SSID, value); }
        public string AccessPoint_2pt4_WPAKey { get => Str(K.AccessPoint_2pt4_WPAKey); set => SetStr(K.AccessPoint_2pt4_WPAKey, value); }
        public int AccessPoint24Channel { get => Int(K.AccessPoint_24_Channel); set => SetInt(K.AccessPoint_24_Channel, value); }
        public int AccessPoint5Channel { get => Int(K.AccessPoint_5_Channel); set => SetInt(K.AccessPoint_5_Channel, value); }
        public int AccessPoint5Width { get => Int(K.AccessPoint_5_Width); set => SetInt(K.AccessPoint_5_Width, value); }
        public bool AccessPointFieldWifiEnabled { get => BoolN(K.AccessPoint_FieldWifiEnabled) ?? false; set => SetBool(K.AccessPoint_FieldWifiEnabled, value); }
        public bool AccessPointFieldWifiUseDefaults { get => BoolN(K.AccessPoint_FieldWifiUseDefaults) ?? true; set => SetBool(K.AccessPoint_FieldWifiUseDefaults, value); }
        public IPAddress IP_AccessPoint { get => IP(K.IP_AccessPoint); set => SetIP(K.IP_AccessPoint, value); }
        public int AccessPointPortTelnet { get => Int(K.AccessPointPortTelnet); set => SetInt(K.AccessPointPortTelnet, value); }
        public int AccessPointPortSSH { get => Int(K.AccessPointPortSSH); set => SetInt(K.AccessPointPortSSH, value); }
        public AccessPointMinRates AccessPointMinRate { get => En<AccessPointMinRates>(K.AccessPointMinimumRate); set => SetEn(K.AccessPointMinimumRate, value); }
        public FieldAPTypes FieldAPType { get => En<FieldAPTypes>(K.FieldAPType); set => SetEn(K.FieldAPType, value); }
        public RouterTypes RouterType { get => En<RouterTypes>(K.RouterType); set => SetEn(K.RouterType, value); }
        public IPAddress IP_PLC { get => IP(K.IP_PLC); set => SetIP(K.IP_PLC, value); }
        public IPAddress IP_ArenaStack { get => IP(K.IP_ArenaStack); set => SetIP(K.IP_ArenaStack, value); }
        public IPAddress IP_BlueStratix8000 { get => IP(K.IP_BlueStratix8000); set => SetIP(K.IP_BlueStratix8000, value); }
        public IPAddress IP_BlueStratix5400 { get => IP(K.IP_BlueStratix5400); set => SetIP(K.IP_BlueStratix5400, value); }
        public IPAddress IP_BlueArmorBlock { get => IP(K.IP_BlueArmorBlock); set => SetIP(K.IP_BlueArmorBlock, value); }
        public IPAddress IP_RedStratix8000 { get => IP(K.IP_RedStratix8000); set => SetIP(K.IP_RedStratix8000, value); }
        public IPAddress IP_RedStratix5400 { get => IP(K.IP_RedStratix5400); set => SetIP(K.IP_RedStratix5400, value); }
        public IPAddress IP_RedArmorBlock { get => IP(K.IP_RedArmorBlock); set => SetIP(K.IP_RedArmorBlock, value); }
        public IPAddress IP_SpareStratix8000 { get => IP(K.IP_SpareStratix8000); set => SetIP(K.IP_SpareStratix8000, value); }
        public IPAddress IP_SpareStratix5400 { get => IP(K.IP_SpareStratix5400); set => SetIP(K.IP_SpareStratix5400, value); }
        public IPAddress IP_SpareArmorBlock { get => IP(K.IP_SpareArmorBlock); set => SetIP(K.IP_SpareArmorBlock, value); }
        public IPAddress IP_RedDS1 { get => IP(K.IP_RedDS1); set => SetIP(K.IP_RedDS1, value); }
        public IPAddress IP_RedDS2 { get => IP(K.IP_RedDS2); set => SetIP(K.IP_RedDS2, value); }
        public IPAddress IP_BlueDS1 { get => IP(K.IP_BlueDS1); set => SetIP(K.IP_BlueDS1, value); }
        public IPAddress IP_BlueDS2 { get => IP(K.IP_BlueDS2); set => SetIP(K.IP_BlueDS2, value); }
        public TeamSignHWTypes TeamSignHWType { get => En<TeamSignHWTypes>(K.TeamSignHWType); set => SetEn(K.TeamSignHWType, value); }
        public TeamSignTimeFormat TeamSignTimeFormat { get => En<TeamSignTimeFormat>(K.TeamSignTimeFormat); set => SetEn(K.TeamSignTimeFormat, value); }
        public PLCInterfaceType PLCInterfaceType { get => En<PLCInterfaceType>(K.PLCInterfaceType); set => SetEn(K.PLCInterfaceType, value); }
        public IPAddress IP_DriverLightsRedA { get => IP(K.IP_LightsDriverRedA); set => SetIP(K.IP_LightsDriverRedA, value); }
        public IPAddress IP_DriverLightsRedB { get => IP(K.IP_LightsDriverRedB); set => SetIP(K.IP_LightsDriverRedB, value); }
        public IPAddress IP_DriverLightsBlueA { get => IP(K.IP_LightsDriverBlueA); set => SetIP(K.IP_LightsDriverBlueA, value); }
        public IPAddress IP_DriverLightsBlueB { get => IP(K.IP_LightsDriverBlueB); set => SetIP(K.IP_LightsDriverBlueB, value); }
        public IPAddress IP_DriverLightsDefaultSpare { get => IP(K.IP_LightsDriverDefaultSpare); set => SetIP(K.IP_LightsDriverDefaultSpare, value); }
        public IPAddress IP_SpareMiniScc { get => IP(K.IP_SpareMiniScc); set => SetIP(K.IP_SpareMiniScc, value); }
        public AuxIOConfigType AuxHubConfig { get => En<AuxIOConfigType>(K.AuxHubConfig); set => SetEn(K.AuxHubConfig, value); }
        #endregion

        #region SignalR (seconds; the defaults are SignalR's own)
        public int SignalRClientTimeoutInterval { get => Int(K.SignalRClientTimeoutInterval, 30); set => SetInt(K.SignalRClientTimeoutInterval, value); }
        public int SignalRServerHandshakeTimeout { get => Int(K.SignalRServerHandshakeTimeout, 15); set => SetInt(K.SignalRServerHandshakeTimeout, value); }
        public int SignalRKeepAliveInterval { get => Int(K.SignalRKeepAliveInterval, 15); set => SetInt(K.SignalRKeepAliveInterval, value); }
        public bool SignalREnableDetailedErrors { get => BoolN(K.SignalREnableDetailedErrors) ?? false; set => SetBool(K.SignalREnableDetailedErrors, value); }
        public int SignalRServerTimeout { get => Int(K.SignalRServerTimeout, 30); set => SetInt(K.SignalRServerTimeout, value); }
        public int SignalRClientHandshakeTimeout { get => Int(K.SignalRClientHandshakeTimeout, 15); set => SetInt(K.SignalRClientHandshakeTimeout, value); }
        #endregion

        #region Game overrides and their defaults
        public int? OverrideThreshold_CargoBonus_Long { get => IntN(K.OverrideThresholdCargoBonusLong); set => SetInt(K.OverrideThresholdCargoBonusLong, value); }
        public int? OverrideThreshold_CargoAuto { get => IntN(K.OverrideThresholdCargoAuto); set => SetInt(K.OverrideThresholdCargoAuto, value); }
        public int? OverrideThreshold_CargoBonus_Short { get => IntN(K.OverrideThresholdCargoBonusShort); set => SetInt(K.OverrideThresholdCargoBonusShort, value); }
        public int DefaultThreshold_CargoBonus_Long => Int(K.DefaultThresholdCargoBonusLong, 20);
        public int DefaultThreshold_CargoAuto => Int(K.DefaultThresholdCargoAuto, 5);
        public int DefaultThreshold_CargoBonus_Short => Int(K.DefaultThresholdCargoBonusShort, 18);
        public bool? OverrideLowerMotorPulse { get => BoolN(K.OverrideMotorLowerPulse); set => SetBool(K.OverrideMotorLowerPulse, value); }
        public bool? OverrideUpperMotorPulse { get => BoolN(K.OverrideMotorUpperPulse); set => SetBool(K.OverrideMotorUpperPulse, value); }
        public int? OverridePulseDurationOn { get => IntN(K.OverridePulseDurationOn); set => SetInt(K.OverridePulseDurationOn, value); }
        public int? OverridePulseDurationOff { get => IntN(K.OverridePulseDurationOff); set => SetInt(K.OverridePulseDurationOff, value); }
        public int? OverrideFieldTestMotorDuration { get => IntN(K.OverrideFieldTestMotorDuration); set => SetInt(K.OverrideFieldTestMotorDuration, value); }
        public bool DefaultLowerMotorPulse => BoolN(K.DefaultMotorLowerPulse) ?? false;
        public bool DefaultUpperMotorPulse => BoolN(K.DefaultMotorUpperPulse) ?? false;
        public int DefaultPulseDurationOn => Int(K.DefaultPulseDurationOn);
        public int DefaultPulseDurationOff => Int(K.DefaultPulseDurationOff);
        public int DefaultFieldTestMotorDuration => Int(K.DefaultFieldTestMotorDuration);
        public bool DefaultUseManualScoring => BoolN(K.DefaultUseManualScoring) ?? false;
        public bool? OverrideUseManualScoring { get => BoolN(K.OverrideUseManualScoring); set => SetBool(K.OverrideUseManualScoring, value); }
        #endregion

        #region Azure
        public string AzureStorageEndpoint { get => Str(K.AzureStorageEndpoint); set => SetStr(K.AzureStorageEndpoint, value); }
        public string AzureAccountName { get => Str(K.AzureAccountName); set => SetStr(K.AzureAccountName, value); }
        public string AzureAccountKey { get => Str(K.AzureAccountKey); set => SetStr(K.AzureAccountKey, value); }
        public bool SyncWithAzure { get => BoolN(K.SyncWithAzure) ?? false; set => SetBool(K.SyncWithAzure, value); }
        #endregion

        #region Passwords
        /// <summary>
        /// Kept in the program's configuration file (appSettings), never in the database.
        /// </summary>
        public SecureString SettingsPassword => Secure(ConfigurationManager.AppSettings["SettingsPassword"]);
        public SecureString FTAPassword => Secure(ConfigurationManager.AppSettings["FTAPassword"]);

        /// <summary>
        /// The event's own PIN; null without an event.
        /// </summary>
        public SecureString OverrideSettingsPassword(Guid? RALVIDOREventId)
            => RALVIDOREventId == null ? null : Secure(Sys(c => c.FIRSTEvents.Where(x => x.RALVIDOREventId == RALVIDOREventId).Select(x => x.PinCode).SingleOrDefault()));
        #endregion

        #region Schedule and backup
        /// <summary>
        /// Drops the level's matches after maxMatchNumberInclusive; each team keyed in teamAndMatches
        /// plays its last that many remaining matches as a surrogate.
        /// </summary>
        public void TruncateScheduleForTeam(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam, int maxMatchNumberInclusive, Dictionary<Guid, int> teamAndMatches)
        {
            using (var context = eventContextFactory())
            {
                var details = context.ScheduleDetails.Include(x => x.Stations)
                    .Where(x => x.RALVIDOREventId == RALVIDOREventIdParam && x.TournamentLevel == tourneyLevelParam).ToList();

                foreach (var detail in details.Where(x => x.MatchNumber > maxMatchNumberInclusive))
                {
                    context.Stations.RemoveRange(detail.Stations);
                    context.ScheduleDetails.Remove(detail);
                }

                foreach (var team in teamAndMatches)
                {
                    foreach (var station in details.Where(x => x.MatchNumber <= maxMatchNumberInclusive).OrderByDescending(x => x.MatchNumber)
                        .SelectMany(x => x.Stations).Where(x => x.RALVIDORTeamId == team.Key).Take(team.Value))
                    {
                        station.IsSurrogate = true;
                        station.ModifiedOn = DateTime.UtcNow;
                        station.ModifiedBy = "TruncateScheduleForTeam";
                    }
                }

                context.SaveChanges();
            }
        }

        public void FullBackupSystem(string path, int timeout)
        {
            using (IFRCDbSystemContext systemContext = systemContextFactory())
            {
                systemContext.Database.SetCommandTimeout(timeout);

                string databaseName = systemContext.Database.GetDbConnection().Database;
                systemContext.Database.ExecuteSqlCommand(
                    @"BACKUP DATABASE @databaseName TO DISK = @path",
                    new SqlParameter("@databaseName", databaseName),
                    new SqlParameter("@path", path));
            }
        }
        #endregion

        #region Audience display (per configuration id)
        private static readonly K[] audienceKeys =
        {
            K.AllianceHybridShowChromaTypeSelector, K.RealTimeScoringDisplayType, K.RealTimeScoringHorizontalFlipSelector, K.RealTimeScoringVerticalPositionSelector,
            K.BackgroundGreenScreenColor, K.AudienceCmpIsCenterDisplay, K.AudienceBackgroundStyle, K.AudienceAwardDisplayStyle, K.AnimationRenderingSelector,
            K.LanguageSelector, K.ScreenDisplay, K.AudienceWindowCoords, K.AudienceOBSIntegrationEnabled, K.AudienceOBSIntegrationAddress,
            K.AudienceOBSIntegrationPassword, K.NDIModeType, K.NDIFrameGrabMsInterval, K.NDIFrameRateNumerator
        };

        public void ResetDefaultAudienceConfiguration(string configIdParam)
            => Sys(c => { foreach (K key in audienceKeys) { c.DeleteSystemConfigValue(key, configIdParam); } });

        public AllianceHybridShowChromaType GetAllianceHybridShowChromaTypeSelector(string configIdParam) => En<AllianceHybridShowChromaType>(K.AllianceHybridShowChromaTypeSelector, configIdParam);
        public void SetAllianceHybridShowChromaTypeSelector(string configIdParam, AllianceHybridShowChromaType selectorParam) => SetEn(K.AllianceHybridShowChromaTypeSelector, selectorParam, configIdParam);
        public RealTimeScoringDisplayType GetRealTimeScoringDisplayType(string configIdParam) => En<RealTimeScoringDisplayType>(K.RealTimeScoringDisplayType, configIdParam);
        public void SetRealTimeScoringDisplayType(string configIdParam, RealTimeScoringDisplayType displayParam) => SetEn(K.RealTimeScoringDisplayType, displayParam, configIdParam);
        public NDIModeType GetNDIModeType(string configIdParam) => En<NDIModeType>(K.NDIModeType, configIdParam);
        public void SetNDIModeType(string configIdParam, NDIModeType mode) => SetEn(K.NDIModeType, mode, configIdParam);
        public int GetNDIFrameGrabMsInterval(string configIdParam) => Int(K.NDIFrameGrabMsInterval, 0, configIdParam);
        public void SetNDIFrameGrabMsInterval(string configIdParam, int interval) => SetInt(K.NDIFrameGrabMsInterval, interval, configIdParam);
        public int GetNDIFrameRateNumerator(string configIdParam) => Int(K.NDIFrameRateNumerator, 0, configIdParam);
        public void SetNDIFrameRateNumerator(string configIdParam, int numerator) => SetInt(K.NDIFrameRateNumerator, numerator, configIdParam);
        public RealTimeScoringHorizontalFlipSelectorType GetRealTimeScoringHorizontalFlipSelector(string configIdParam) => En<RealTimeScoringHorizontalFlipSelectorType>(K.RealTimeScoringHorizontalFlipSelector, configIdParam);
        public void SetRealTimeScoringHorizontalFlipSelector(string configIdParam, RealTimeScoringHorizontalFlipSelectorType selectorParam) => SetEn(K.RealTimeScoringHorizontalFlipSelector, selectorParam, configIdParam);
        public RealTimeScoringVerticalPositionSelectorType GetRealTimeScoringVerticalPositionSelector(string configIdParam) => En<RealTimeScoringVerticalPositionSelectorType>(K.RealTimeScoringVerticalPositionSelector, configIdParam);
        public void SetRealTimeScoringVerticalPositionSelector(string configIdParam, RealTimeScoringVerticalPositionSelectorType selectorParam) => SetEn(K.RealTimeScoringVerticalPositionSelector, selectorParam, configIdParam);
        public AudienceAwardDisplayType GetAudienceAwardDisplayType(string configIdParam) => En<AudienceAwardDisplayType>(K.AudienceAwardDisplayStyle, configIdParam);
        public void SetAudienceAwardDisplayType(string configIdParam, AudienceAwardDisplayType displayParam) => SetEn(K.AudienceAwardDisplayStyle, displayParam, configIdParam);
        public AnimationRenderingType GetAnimationRenderingType(string configIdParam) => (AnimationRenderingType)Int(K.AnimationRenderingSelector, (int)AnimationRenderingType.MinimizeCPUUsage, configIdParam);
        public void SetAnimationRenderingType(string configIdParam, AnimationRenderingType styleParam) => SetEn(K.AnimationRenderingSelector, styleParam, configIdParam);
        public string GetLanguageSelector(string configIdParam) => Str(K.LanguageSelector, configIdParam);
        public void SetLanguageSelector(string configIdParam, string selectorParam) => SetStr(K.LanguageSelector, selectorParam, configIdParam);
        public ScreenDisplays GetScreenDisplay(string configIdParam) => En<ScreenDisplays>(K.ScreenDisplay, configIdParam);
        public void SetScreenDisplay(string configIdParam, ScreenDisplays screenDisplayParam) => SetEn(K.ScreenDisplay, screenDisplayParam, configIdParam);

        /// <summary>
        /// Stored as "#AARRGGBB"; pure green until set.
        /// </summary>
        public System.Windows.Media.Color GetBackgroundGreenScreenColor(string configIdParam)
        {
            uint argb = uint.TryParse(Str(K.BackgroundGreenScreenColor, configIdParam)?.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint stored) ? stored : 0xFF00FF00;
            return System.Windows.Media.Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
        public void SetBackgroundGreenScreenColor(string configIdParam, System.Windows.Media.Color colorParam)
            => SetStr(K.BackgroundGreenScreenColor, $"#{colorParam.A:X2}{colorParam.R:X2}{colorParam.G:X2}{colorParam.B:X2}", configIdParam);

        public bool GetAudienceCMPIsCenterScreen(string configIdParam) => BoolN(K.AudienceCmpIsCenterDisplay, configIdParam) ?? false;
        public void SetAudienceCMPIsCenterScreen(string configIdParam, bool enabled) => SetBool(K.AudienceCmpIsCenterDisplay, enabled, configIdParam);
        public AudienceVideoBackgroundType GetAudienceBackgroundStyle(string configIdParam) => En<AudienceVideoBackgroundType>(K.AudienceBackgroundStyle, configIdParam);
        public void SetAudienceBackgroundStyle(string configIdParam, AudienceVideoBackgroundType styleParam) => SetEn(K.AudienceBackgroundStyle, styleParam, configIdParam);

        /// <summary>
        /// Stored as "top;left;screen"; the top-left corner of screen 1 (the primary display) until set.
        /// </summary>
        public AudienceWindowCoords GetAudienceWindowCoords(string configIdParam)
        {
            double[] parts = Str(K.AudienceWindowCoords, configIdParam)?.Split(';').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return parts == null ? new AudienceWindowCoords(0, 0, 1) : new AudienceWindowCoords(parts[0], parts[1], parts[2]);
        }
        public void SetAudienceWindowCoords(string configIdParam, AudienceWindowCoords coordsParam)
            => SetStr(K.AudienceWindowCoords, coordsParam == null ? null : string.Join(";", new[] { coordsParam.Top, coordsParam.Left, coordsParam.Screen }.Select(x => x.ToString("R", CultureInfo.InvariantCulture))), configIdParam);

        public bool GetAudienceOBSIntegrationEnabled(string configIdParam) => BoolN(K.AudienceOBSIntegrationEnabled, configIdParam) ?? false;
        public void SetAudienceOBSIntegrationEnabled(string configIdParam, bool enabled) => SetBool(K.AudienceOBSIntegrationEnabled, enabled, configIdParam);
        public string GetAudienceOBSIntegrationAddress(string configIdParam) => Str(K.AudienceOBSIntegrationAddress, configIdParam);
        public void SetAudienceOBSIntegrationAddress(string configIdParam, string address) => SetStr(K.AudienceOBSIntegrationAddress, address, configIdParam);
        public string GetAudienceOBSIntegrationPassword(string configIdParam) => Str(K.AudienceOBSIntegrationPassword, configIdParam);
        public void SetAudienceOBSIntegrationPassword(string configIdParam, string password) => SetStr(K.AudienceOBSIntegrationPassword, password, configIdParam);
        #endregion
    }
}
