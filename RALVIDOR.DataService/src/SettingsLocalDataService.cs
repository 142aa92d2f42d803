/*
 * Exposes a settings service in which every member forwards to one injected settings repository,
 * and almost no logic is added here. Display and broadcast settings are Get and Set method pairs
 * keyed by a configuration id string. Timing, field network, integration, storage and backup
 * settings are properties with no key. The off-season check is the only member that computes a
 * result, deriving a boolean from the stored time of the last data download. The access point
 * channel and width properties also cast between enums and ints. All state lives in the
 * repository, so any instances built over the same repository read and write the same values.
 */
namespace RALVIDOR.DataService
{
    using RALVIDOR.Base.Enums;
    using RALVIDOR.Common.Base.Enums;
    using RALVIDOR.Contract;
    using RALVIDOR.Contract.Interfaces;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Security;
    using System.Windows.Media;

    /// <summary>
    /// Implements ISettingsDataService as a thin front over ISettingsRepository. Callers depend on
    /// the interface, and this class decides which repository member answers each call, sometimes
    /// under a different name. Every Set method is virtual and no Get method is, so a subclass can
    /// step in on writes of per-configuration values but not on their reads. Most properties are
    /// virtual as a whole; the SignalR, motor-pulse, manual-scoring and several Default members are
    /// not. Nothing validates, caches or clamps values apart from the enum casts noted below, so
    /// range and null rules are whatever the repository applies.
    /// </summary>
    public class SettingsLocalDataService : ISettingsDataService
    {
        //INITIALIZERS--------------------------------------------------------------------------------------------------
        protected ILogger logger;
        /// <summary>
        /// The single backing store for every member. No value is copied into this object, so a
        /// change made to the repository by any other route shows up on the next read here.
        /// </summary>
        private ISettingsRepository repository;

        //METHODS-------------------------------------------------------------------------------------------------------
        public SettingsLocalDataService(ISettingsRepository repositoryParam, ILogger<SettingsLocalDataService> loggerParam)
        {
            // Neither argument is checked for null. A null repository does not fail here; it
            // surfaces as a NullReferenceException on the first member that touches it.
            this.repository = repositoryParam;
            this.logger = loggerParam;
        }

        /// <summary>
        /// Hands the reset for one configuration id to the repository, which decides which audience
        /// settings are restored and to what. The Get methods below read the repository directly,
        /// so they report the reset values on their next call with no refresh needed here.
        /// </summary>
        public virtual void ResetDefaultAudienceConfiguration(string configIdParam)
        {
            this.repository.ResetDefaultAudienceConfiguration(configIdParam);
        }

        /// <summary>
        /// Per-configuration members take the configuration id first and pass it on unchanged, so
        /// each id can hold its own value for the same setting. An unknown, empty or null id is
        /// handled by the repository, not by this class.
        /// </summary>
        public ScreenDisplays GetScreenDisplay(string configIdParam)
        {
            return this.repository.GetScreenDisplay(configIdParam);
        }

        /// <summary>
        /// Virtual while GetScreenDisplay is not: an override can act before or after the store
        /// call, but a read through this class always goes straight to the repository.
        /// </summary>
        public virtual void SetScreenDisplay(string configIdParam, ScreenDisplays screenDisplayParam)
        {
            this.repository.SetScreenDisplay(configIdParam, screenDisplayParam);
        }

        /// <summary>
        /// Coordinates travel as one AudienceWindowCoords value, so the whole set is read or
        /// written in a single repository call rather than part by part.
        /// </summary>
        public AudienceWindowCoords GetAudienceWindowCoords(string configIdParam)
        {
            return this.repository.GetAudienceWindowCoords(configIdParam);
        }

        public virtual void SetAudienceWindowCoords(string configIdParam, AudienceWindowCoords coordsParam)
        {
            this.repository.SetAudienceWindowCoords(configIdParam, coordsParam);
        }

        /// <summary>
        /// Uses the WPF System.Windows.Media Color type, so callers of this member need that
        /// assembly as well.
        /// </summary>
        public Color GetBackgroundGreenScreenColor(string configIdParam)
        {
            return this.repository.GetBackgroundGreenScreenColor(configIdParam);
        }

        public virtual void SetBackgroundGreenScreenColor(string configIdParam, Color colorParam)
        {
            this.repository.SetBackgroundGreenScreenColor(configIdParam, colorParam);
        }

        /// <summary>
        /// The casing differs from the repository member it calls (Cmp here, CMP there), so
        /// renaming either side will not carry over to the other.
        /// </summary>
        public bool GetAudienceCmpIsCenterScreen(string configIdParam)
        {
            return this.repository.GetAudienceCMPIsCenterScreen(configIdParam);
        }

        public virtual void SetAudienceCmpIsCenterScreen(string configIdParam, bool boolParam)
        {
            this.repository.SetAudienceCMPIsCenterScreen(configIdParam, boolParam);
        }

        /// <summary>
        /// Enum settings such as this one pass through as the enum itself with no cast, unlike the
        /// access point channel properties further down, which the repository stores as ints.
        /// </summary>
        public RealTimeScoringDisplayType GetRealTimeScoringDisplayType(string configIdParam)
        {
            return this.repository.GetRealTimeScoringDisplayType(configIdParam);
        }

        public virtual void SetRealTimeScoringDisplayType(string configIdParam, RealTimeScoringDisplayType style)
        {
            this.repository.SetRealTimeScoringDisplayType(configIdParam, style);
        }

        public NDIModeType GetNDIModeType(string configIdParam)
        {
            return this.repository.GetNDIModeType(configIdParam);
        }

        public virtual void SetNDIModeType(string configIdParam, NDIModeType style)
        {
            this.repository.SetNDIModeType(configIdParam, style);
        }

        /// <summary>
        /// A plain int with no bounds applied here, so zero or a negative interval is stored as
        /// given; any range rule belongs to the repository or to the code that reads the value
        /// back.
        /// </summary>
        public int GetNDIFrameGrabMsInterval(string configIdParam)
        {
            return this.repository.GetNDIFrameGrabMsInterval(configIdParam);
        }

        public virtual void SetNDIFrameGrabMsInterval(string configIdParam, int intervalParam)
        {
            this.repository.SetNDIFrameGrabMsInterval(configIdParam, intervalParam);
        }

        /// <summary>
        /// Int pass-through with no check on sign or zero; the repository receives exactly the
        /// number the caller supplies.
        /// </summary>
        public int GetNDIFrameRateNumerator(string configIdParam)
        {
            return this.repository.GetNDIFrameRateNumerator(configIdParam);
        }

        public virtual void SetNDIFrameRateNumerator(string configIdParam, int numeratorParam)
        {
            this.repository.SetNDIFrameRateNumerator(configIdParam, numeratorParam);
        }

        public RealTimeScoringVerticalPositionSelectorType GetRealTimeScoringVerticalPositionSelector(string configIdParam)
        {
            return this.repository.GetRealTimeScoringVerticalPositionSelector(configIdParam);
        }

        public virtual void SetRealTimeScoringVerticalPositionSelector(string configIdParam, RealTimeScoringVerticalPositionSelectorType style)
        {
            this.repository.SetRealTimeScoringVerticalPositionSelector(configIdParam, style);
        }

        public RealTimeScoringHorizontalFlipSelectorType GetRealTimeScoringHorizontalFlipSelector(string configIdParam)
        {
            return this.repository.GetRealTimeScoringHorizontalFlipSelector(configIdParam);
        }

        public virtual void SetRealTimeScoringHorizontalFlipSelector(string configIdParam, RealTimeScoringHorizontalFlipSelectorType style)
        {
            this.repository.SetRealTimeScoringHorizontalFlipSelector(configIdParam, style);
        }

        public AllianceHybridShowChromaType GetAllianceHybridShowChromaTypeSelector(string configIdParam)
        {
            return this.repository.GetAllianceHybridShowChromaTypeSelector(configIdParam);
        }

        public virtual void SetAllianceHybridShowChromaTypeSelector(string configIdParam, AllianceHybridShowChromaType style)
        {
            this.repository.SetAllianceHybridShowChromaTypeSelector(configIdParam, style);
        }

        public AudienceAwardDisplayType GetAudienceAwardDisplayType(string configIdParam)
        {
            return this.repository.GetAudienceAwardDisplayType(configIdParam);
        }

        public virtual void SetAudienceAwardDisplayType(string configIdParam, AudienceAwardDisplayType style)
        {
            this.repository.SetAudienceAwardDisplayType(configIdParam, style);
        }

        public AnimationRenderingType GetAnimationRenderingType(string configIdParam)
        {
            return this.repository.GetAnimationRenderingType(configIdParam);
        }

        public virtual void SetAnimationRenderingType(string configIdParam, AnimationRenderingType style)
        {
            this.repository.SetAnimationRenderingType(configIdParam, style);
        }

        /// <summary>
        /// The language is a free string rather than an enum, so any text, empty included, is
        /// stored as given and interpreted by whoever reads it back.
        /// </summary>
        public string GetLanguageSelector(string configIdParam)
        {
            return this.repository.GetLanguageSelector(configIdParam);
        }

        public virtual void SetLanguageSelector(string configIdParam, string lang)
        {
            this.repository.SetLanguageSelector(configIdParam, lang);
        }

        public AudienceVideoBackgroundType GetAudienceBackgroundStyle(string configIdParam)
        {
            return this.repository.GetAudienceBackgroundStyle(configIdParam);
        }

        public virtual void SetAudienceBackgroundStyle(string configIdParam, AudienceVideoBackgroundType style)
        {
            this.repository.SetAudienceBackgroundStyle(configIdParam, style);
        }

        /// <summary>
        /// The OBS enabled flag, address and password are three separate settings per configuration
        /// id, so turning the flag off leaves the stored address and password as they are.
        /// </summary>
        public bool GetAudienceOBSIntegrationEnabled(string configIdParam)
        {
            return this.repository.GetAudienceOBSIntegrationEnabled(configIdParam);
        }

        public virtual void SetAudienceOBSIntegrationEnabled(string configIdParam, bool enabled)
        {
            this.repository.SetAudienceOBSIntegrationEnabled(configIdParam, enabled);
        }

        public string GetAudienceOBSIntegrationAddress(string configIdParam)
        {
            return this.repository.GetAudienceOBSIntegrationAddress(configIdParam);
        }

        public virtual void SetAudienceOBSIntegrationAddress(string configIdParam, string address)
        {
            this.repository.SetAudienceOBSIntegrationAddress(configIdParam, address);
        }

        /// <summary>
        /// The password travels as an ordinary string in both directions, not as a SecureString
        /// like SettingsPassword further down.
        /// </summary>
        public string GetAudienceOBSIntegrationPassword(string configIdParam)
        {
            return this.repository.GetAudienceOBSIntegrationPassword(configIdParam);
        }

        public virtual void SetAudienceOBSIntegrationPassword(string configIdParam, string password)
        {
            this.repository.SetAudienceOBSIntegrationPassword(configIdParam, password);
        }

        /// <summary>
        /// From here on, properties take no configuration id, so each holds one value shared by
        /// every caller of the repository. Virtual properties let a subclass replace both the
        /// getter and the setter.
        /// </summary>
        public virtual string RALVIDORInstallersPath
        {
            get
            {
                return this.repository.RALVIDORInstallersPath;
            }

            set
            {
                this.repository.RALVIDORInstallersPath = value;
            }
        }

        public virtual TestRobotsGroupType TestRobotsGroup
        {
            get
            {
                return this.repository.TestRobotsGroup;
            }

            set
            {
                this.repository.TestRobotsGroup = value;
            }
        }

        public virtual string BackgroundVideoMessage
        {
            get
            {
                return this.repository.BackgroundVideoMessage;
            }

            set
            {
                this.repository.BackgroundVideoMessage = value;
            }
        }

        public virtual VideoSwitchOptions VideoSwitchOption
        {
            get
            {
                return this.repository.VideoSwitchOption;
            }

            set
            {
                this.repository.VideoSwitchOption = value;
            }
        }

        /// <summary>
        /// Calls the repository's GetApiUserAndStatus under a different name; the username, key and
        /// app type go through unchanged, and the ApiAuthorizationType result comes back untouched.
        /// </summary>
        public ApiAuthorizationType AuthorizeApiRequest(string username, Guid authorizationKey, AppTypes appType)
        {
            return this.repository.GetApiUserAndStatus(username, authorizationKey, appType);
        }

        /// <summary>
        /// Returns true when the stored last-download time falls in month 5 or later of its year,
        /// and false when it falls in months 1 to 4 or when no time is stored. Only the month is
        /// compared, never the year, so the answer does not change from one year to the next. For
        /// example, month 3 gives 3 &gt;= 5, which is false; month 5 and month 11 both give true.
        /// </summary>
        public bool InOffSeasonTimeOfYear()
        {
            // A null time skips the month test entirely and falls through to false. The repository
            // property is read here and again on the next check, so there are two separate
            // repository reads.
            if (this.repository.TimeOfLastDataDownload.HasValue == true)
            {
                // DateTime months are 1-based, so >= 5 covers May through December. The Value read
                // assumes the stored time has not become null since the HasValue check just above.
                if (this.repository.TimeOfLastDataDownload.Value.Month >= 5)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Match timing values are ushort, ranging 0 to 65535, and can never be negative. A caller
        /// converting from int needs an explicit cast, and an unchecked out-of-range int wraps; for
        /// example, 70000 becomes 70000 - 65536 = 4464.
        /// </summary>
        public virtual ushort AutoTime
        {
            get
            {
                return this.repository.AutoTime;
            }

            set
            {
                this.repository.AutoTime = value;
            }
        }

        /// <summary>
        /// A read-only default beside the settable AutoTime. No member here copies one into the
        /// other, so restoring the default means a caller writing DefaultAutoTime into AutoTime.
        /// </summary>
        public ushort DefaultAutoTime
        {
            get
            {
                return repository.DefaultAutoTime;
            }
        }

        public virtual ushort TeleopTime
        {
            get
            {
                return this.repository.TeleopTime;
            }

            set
            {
                this.repository.TeleopTime = value;
            }
        }

        public ushort DefaultTeleopTime
        {
            get
            {
                return repository.DefaultTeleopTime;
            }
        }

        /// <summary>
        /// Unlike AutoTime and TeleopTime, this value has no Default counterpart in this class.
        /// </summary>
        public virtual ushort AutoTeleopTransitionTime
        {
            get
            {
                return this.repository.AutoTeleopTransitionTime;
            }

            set
            {
                this.repository.AutoTeleopTransitionTime = value;
            }
        }

        /// <summary>
        /// Warning1Time, Warning2Time, TimeoutWarning1Time and TimeoutTime are stored
        /// independently. No order between them, and no limit against TeleopTime, is enforced here.
        /// </summary>
        public virtual ushort Warning1Time
        {
            get
            {
                return this.repository.Warning1Time;
            }

            set
            {
                this.repository.Warning1Time = value;
            }
        }

        public virtual ushort Warning2Time
        {
            get
            {
                return this.repository.Warning2Time;
            }

            set
            {
                this.repository.Warning2Time = value;
            }
        }

        public virtual ushort TimeoutWarning1Time
        {
            get
            {
                return this.repository.TimeoutWarning1Time;
            }

            set
            {
                this.repository.TimeoutWarning1Time = value;
            }
        }

        public virtual ushort TimeoutTime
        {
            get
            {
                return this.repository.TimeoutTime;
            }

            set
            {
                this.repository.TimeoutTime = value;
            }
        }

        public ushort DefaultTimeoutTime
        {
            get
            {
                return repository.DefaultTimeoutTime;
            }
        }

        /// <summary>
        /// The sensor delays for auto and for the whole match are separate ushort values, each with
        /// its own read-only default below, and follow the same override-and-default pattern as
        /// AutoTime.
        /// </summary>
        public virtual ushort SensorDelayAuto
        {
            get
            {
                return this.repository.SensorDelayAuto;
            }

            set
            {
                this.repository.SensorDelayAuto = value;
            }
        }

        public ushort DefaultSensorDelayAuto
        {
            get
            {
                return repository.DefaultSensorDelayAuto;
            }
        }

        public virtual ushort SensorDelayMatch
        {
            get
            {
                return this.repository.SensorDelayMatch;
            }

            set
            {
                this.repository.SensorDelayMatch = value;
            }
        }

        public ushort DefaultSensorDelayMatch
        {
            get
            {
                return repository.DefaultSensorDelayMatch;
            }
        }

        /// <summary>
        /// The step index lives in the repository rather than in this object, so every instance
        /// over the same repository sees the same step. The int is not checked against any step
        /// count.
        /// </summary>
        public virtual int CurrentWizardStep
        {
            get
            {
                return this.repository.CurrentWizardStep;
            }

            set
            {
                this.repository.CurrentWizardStep = value;
            }
        }

        /// <summary>
        /// Written without the this. prefix but reaches the same repository field. No unit or lower
        /// bound is applied here.
        /// </summary>
        public virtual int CiscoTelnetTimeout
        {
            get
            {
                return repository.CiscoTelnetTimeout;
            }

            set
            {
                repository.CiscoTelnetTimeout = value;
            }
        }

        /// <summary>
        /// Network device addresses are IPAddress objects returned as the repository supplies them
        /// and stored as given; a null passes through unchanged in either direction.
        /// </summary>
        public virtual IPAddress IP_TeamSign
        {
            get
            {
                return this.repository.IP_TeamSign;
            }

            set
            {
                this.repository.IP_TeamSign = value;
            }
        }

        /// <summary>
        /// Ports are int here, so a number outside 0 to 65535 is not rejected by this class and
        /// reaches the repository as given.
        /// </summary>
        public virtual int TeamSignPort
        {
            get
            {
                return this.repository.TeamSignPort;
            }

            set
            {
                this.repository.TeamSignPort = value;
            }
        }

        /// <summary>
        /// Router, score switch, smart router and access point logins and passwords are plain
        /// strings passed through both ways with no length or format checks.
        /// </summary>
        public virtual string RouterLogin
        {
            get
            {
                return this.repository.RouterLogin;
            }

            set
            {
                this.repository.RouterLogin = value;
            }
        }

        public virtual string RouterPassword
        {
            get
            {
                return this.repository.RouterPassword;
            }

            set
            {
                this.repository.RouterPassword = value;
            }
        }

        public virtual IPAddress IP_Router
        {
            get
            {
                return this.repository.IP_Router;
            }

            set
            {
                this.repository.IP_Router = value;
            }
        }

        public virtual int RouterPort
        {
            get
            {
                return this.repository.RouterPort;
            }

            set
            {
                this.repository.RouterPort = value;
            }
        }

        public virtual IPAddress IP_ScoreSwitch
        {
            get
            {
                return this.repository.IP_ScoreSwitch;
            }

            set
            {
                this.repository.IP_ScoreSwitch = value;
            }
        }

        public virtual string ScoreSwitchLogin
        {
            get
            {
                return this.repository.ScoreSwitchLogin;
            }

            set
            {
                this.repository.ScoreSwitchLogin = value;
            }
        }

        public virtual string ScoreSwitchPassword
        {
            get
            {
                return this.repository.ScoreSwitchPassword;
            }

            set
            {
                this.repository.ScoreSwitchPassword = value;
            }
        }

        /// <summary>
        /// The score switch exposes only a Telnet port here, while the smart router below exposes
        /// only an SSH port and the access point exposes both.
        /// </summary>
        public virtual int ScoreSwitchPortTelnet
        {
            get
            {
                return this.repository.ScoreSwitchPortTelnet;
            }

            set
            {
                this.repository.ScoreSwitchPortTelnet = value;
            }
        }

        public virtual string SmartRouterLogin
        {
            get
            {
                return this.repository.SmartRouterLogin;
            }

            set
            {
                this.repository.SmartRouterLogin = value;
            }
        }

        public virtual string SmartRouterPassword
        {
            get
            {
                return this.repository.SmartRouterPassword;
            }

            set
            {
                this.repository.SmartRouterPassword = value;
            }
        }

        public virtual IPAddress IP_SmartRouter
        {
            get
            {
                return this.repository.IP_SmartRouter;
            }

            set
            {
                this.repository.IP_SmartRouter = value;
            }
        }

        public virtual int SmartRouterPortSSH
        {
            get
            {
                return this.repository.SmartRouterPortSSH;
            }

            set
            {
                this.repository.SmartRouterPortSSH = value;
            }
        }

        public virtual string AccessPointLogin
        {
            get
            {
                return this.repository.AccessPointLogin;
            }

            set
            {
                this.repository.AccessPointLogin = value;
            }
        }

        public virtual string AccessPointPassword
        {
            get
            {
                return this.repository.AccessPointPassword;
            }

            set
            {
                this.repository.AccessPointPassword = value;
            }
        }

        /// <summary>
        /// The SSID and WPA key are plain strings with no length check here, and the key is
        /// returned as an ordinary string.
        /// </summary>
        public virtual string AccessPoint_2pt4_SSID
        {
            get
            {
                return this.repository.AccessPoint_2pt4_SSID;
            }

            set
            {
                this.repository.AccessPoint_2pt4_SSID = value;
            }
        }

        public virtual string AccessPoint_2pt4_WPAKey
        {
            get
            {
                return this.repository.AccessPoint_2pt4_WPAKey;
            }

            set
            {
                this.repository.AccessPoint_2pt4_WPAKey = value;
            }
        }

        /// <summary>
        /// The repository keeps the channel as an int, and this property casts in both directions.
        /// A C# enum cast keeps the number and does not check that it names a defined member, so a
        /// stored 99 comes back as (AccessPointChannelsType_24GHz)99, and ToString gives "99".
        /// </summary>
        public virtual AccessPointChannelsType_24GHz AccessPoint24Channel
        {
            get
            {
                return (AccessPointChannelsType_24GHz)this.repository.AccessPoint24Channel;
            }

            set
            {
                this.repository.AccessPoint24Channel = (int)value;
            }
        }

        /// <summary>
        /// The setter stores the enum's underlying number, so renumbering members of
        /// AccessPointChannelsType_5GHz would change the meaning of values the repository already
        /// holds.
        /// </summary>
        public virtual AccessPointChannelsType_5GHz AccessPoint5Channel
        {
            get
            {
                return (AccessPointChannelsType_5GHz)this.repository.AccessPoint5Channel;
            }

            set
            {
                this.repository.AccessPoint5Channel = (int)value;
            }
        }

        /// <summary>
        /// The same int-backed storage as the channels, using the 5 GHz frequencies enum; the cast
        /// rules above apply unchanged.
        /// </summary>
        public virtual AccessPointFrequenciesType_5GHz AccessPoint5Width
        {
            get
            {
                return (AccessPointFrequenciesType_5GHz)this.repository.AccessPoint5Width;
            }

            set
            {
                this.repository.AccessPoint5Width = (int)value;
            }
        }

        /// <summary>
        /// The public name has an underscore that the repository member
        /// (AccessPointFieldWifiEnabled) lacks, so a search for one name will not find the other.
        /// </summary>
        public virtual bool AccessPoint_FieldWifiEnabled
        {
            get
            {
                return this.repository.AccessPointFieldWifiEnabled;
            }
            set
            {
                this.repository.AccessPointFieldWifiEnabled = value;
            }
        }

        /// <summary>
        /// A bool kept apart from the individual access point fields, so setting it does not change
        /// the stored SSID, key or channel values.
        /// </summary>
        public virtual bool AccessPoint_FieldWifiUseDefaults
        {
            get
            {
                return this.repository.AccessPointFieldWifiUseDefaults;
            }
            set
            {
                this.repository.AccessPointFieldWifiUseDefaults = value;
            }
        }

        public virtual IPAddress IP_AccessPoint
        {
            get
            {
                return this.repository.IP_AccessPoint;
            }

            set
            {
                this.repository.IP_AccessPoint = value;
            }
        }

        public virtual int AccessPointPortTelnet
        {
            get
            {
                return this.repository.AccessPointPortTelnet;
            }

            set
            {
                this.repository.AccessPointPortTelnet = value;
            }
        }

        public virtual int AccessPointPortSSH
        {
            get
            {
                return this.repository.AccessPointPortSSH;
            }

            set
            {
                this.repository.AccessPointPortSSH = value;
            }
        }

        /// <summary>
        /// The min rate, field AP type, router type and team sign hardware and time format settings
        /// are enums passed through as-is, with no int conversion.
        /// </summary>
        public virtual AccessPointMinRates AccessPointMinRate
        {
            get
            {
                return this.repository.AccessPointMinRate;
            }

            set
            {
                this.repository.AccessPointMinRate = value;
            }
        }

        public virtual FieldAPTypes FieldAPType
        {
            get
            {
                return this.repository.FieldAPType;
            }

            set
            {
                this.repository.FieldAPType = value;
            }
        }

        public virtual RouterTypes RouterType
        {
            get
            {
                return this.repository.RouterType;
            }

            set
            {
                this.repository.RouterType = value;
            }
        }

        public virtual TeamSignHWTypes TeamSignHWType
        {
            get
            {
                return this.repository.TeamSignHWType;
            }

            set
            {
                this.repository.TeamSignHWType = value;
            }
        }

        public virtual TeamSignTimeFormat TeamSignTimeFormat
        {
            get
            {
                return this.repository.TeamSignTimeFormat;
            }

            set
            {
                this.repository.TeamSignTimeFormat = value;
            }
        }

        public virtual PLCInterfaceType PLCInterfaceType
        {
            get
            {
                return repository.PLCInterfaceType;
            }

            set
            {
                repository.PLCInterfaceType = value;
            }
        }

        /// <summary>
        /// Expression-bodied and get-only, it reads the repository on every access, so a season
        /// change there appears with no reset of this object. It is not virtual and has no setter
        /// here.
        /// </summary>
        public int CurrentSeasonYear => repository.CurrentSeasonYear;

        public virtual IPAddress IP_PLC
        {
            get
            {
                return this.repository.IP_PLC;
            }

            set
            {
                this.repository.IP_PLC = value;
            }
        }

        public virtual IPAddress IP_ArenaStack
        {
            get
            {
                return this.repository.IP_ArenaStack;
            }

            set
            {
                this.repository.IP_ArenaStack = value;
            }
        }

        /// <summary>
        /// Blue, red and spare each get three device addresses of the same three kinds. The nine
        /// properties are independent, so nothing here keeps them distinct from one another or on
        /// one subnet.
        /// </summary>
        public virtual IPAddress IP_BlueStratix8000
        {
            get
            {
                return this.repository.IP_BlueStratix8000;
            }

            set
            {
                this.repository.IP_BlueStratix8000 = value;
            }
        }

        public virtual IPAddress IP_BlueStratix5400
        {
            get
            {
                return this.repository.IP_BlueStratix5400;
            }

            set
            {
                this.repository.IP_BlueStratix5400 = value;
            }
        }

        public virtual IPAddress IP_BlueArmorBlock
        {
            get
            {
                return this.repository.IP_BlueArmorBlock;
            }

            set
            {
                this.repository.IP_BlueArmorBlock = value;
            }
        }

        public virtual IPAddress IP_RedStratix8000
        {
            get
            {
                return this.repository.IP_RedStratix8000;
            }

            set
            {
                this.repository.IP_RedStratix8000 = value;
            }
        }

        public virtual IPAddress IP_RedStratix5400
        {
            get
            {
                return this.repository.IP_RedStratix5400;
            }

            set
            {
                this.repository.IP_RedStratix5400 = value;
            }
        }

        public virtual IPAddress IP_RedArmorBlock
        {
            get
            {
                return this.repository.IP_RedArmorBlock;
            }

            set
            {
                this.repository.IP_RedArmorBlock = value;
            }
        }

        public virtual IPAddress IP_SpareStratix8000
        {
            get
            {
                return this.repository.IP_SpareStratix8000;
            }

            set
            {
                this.repository.IP_SpareStratix8000 = value;
            }
        }

        public virtual IPAddress IP_SpareStratix5400
        {
            get
            {
                return this.repository.IP_SpareStratix5400;
            }

            set
            {
                this.repository.IP_SpareStratix5400 = value;
            }
        }

        public virtual IPAddress IP_SpareArmorBlock
        {
            get
            {
                return this.repository.IP_SpareArmorBlock;
            }

            set
            {
                this.repository.IP_SpareArmorBlock = value;
            }
        }

        /// <summary>
        /// Two addresses for each alliance colour, stored independently; giving two of them the
        /// same address is not prevented here.
        /// </summary>
        public virtual IPAddress IP_RedDS1
        {
            get
            {
                return this.repository.IP_RedDS1;
            }

            set
            {
                this.repository.IP_RedDS1 = value;
            }
        }

        public virtual IPAddress IP_RedDS2
        {
            get
            {
                return this.repository.IP_RedDS2;
            }

            set
            {
                this.repository.IP_RedDS2 = value;
            }
        }

        public virtual IPAddress IP_BlueDS1
        {
            get
            {
                return this.repository.IP_BlueDS1;
            }

            set
            {
                this.repository.IP_BlueDS1 = value;
            }
        }

        public virtual IPAddress IP_BlueDS2
        {
            get
            {
                return this.repository.IP_BlueDS2;
            }

            set
            {
                this.repository.IP_BlueDS2 = value;
            }
        }

        /// <summary>
        /// The SignalR settings are non-virtual ints plus one bool. No unit is fixed at this level,
        /// and no member compares one against another, so any ordering between timeouts and
        /// intervals is left to whoever sets them.
        /// </summary>
        public int SignalRClientTimeoutInterval
        {
            get
            {
                return this.repository.SignalRClientTimeoutInterval;
            }

            set
            {
                this.repository.SignalRClientTimeoutInterval = value;
            }
        }

        public int SignalRServerHandshakeTimeout
        {
            get
            {
                return this.repository.SignalRServerHandshakeTimeout;
            }

            set
            {
                this.repository.SignalRServerHandshakeTimeout = value;
            }
        }

        public int SignalRKeepAliveInterval
        {
            get
            {
                return this.repository.SignalRKeepAliveInterval;
            }

            set
            {
                this.repository.SignalRKeepAliveInterval = value;
            }
        }

        public bool SignalREnableDetailedErrors
        {
            get
            {
                return this.repository.SignalREnableDetailedErrors;
            }

            set
            {
                this.repository.SignalREnableDetailedErrors = value;
            }
        }

        public int SignalRServerTimeout
        {
            get
            {
                return this.repository.SignalRServerTimeout;
            }

            set
            {
                this.repository.SignalRServerTimeout = value;
            }
        }

        public int SignalRClientHandshakeTimeout
        {
            get
            {
                return this.repository.SignalRClientHandshakeTimeout;
            }

            set
            {
                this.repository.SignalRClientHandshakeTimeout = value;
            }
        }

        /// <summary>
        /// The driver light addresses come as red A and B, blue A and B, and one default spare,
        /// each a separate IPAddress with no uniqueness check.
        /// </summary>
        public virtual IPAddress IP_DriverLightsRedA
        {
            get
            {
                return this.repository.IP_DriverLightsRedA;
            }

            set
            {
                this.repository.IP_DriverLightsRedA = value;
            }
        }

        public virtual IPAddress IP_DriverLightsRedB
        {
            get
            {
                return this.repository.IP_DriverLightsRedB;
            }

            set
            {
                this.repository.IP_DriverLightsRedB = value;
            }
        }

        public virtual IPAddress IP_DriverLightsBlueA
        {
            get
            {
                return this.repository.IP_DriverLightsBlueA;
            }

            set
            {
                this.repository.IP_DriverLightsBlueA = value;
            }
        }

        public virtual IPAddress IP_DriverLightsBlueB
        {
            get
            {
                return this.repository.IP_DriverLightsBlueB;
            }

            set
            {
                this.repository.IP_DriverLightsBlueB = value;
            }
        }

        public virtual IPAddress IP_DriverLightsDefaultSpare
        {
            get
            {
                return this.repository.IP_DriverLightsDefaultSpare;
            }

            set
            {
                this.repository.IP_DriverLightsDefaultSpare = value;
            }
        }

        /// <summary>
        /// The public name adds FieldHardware_ while the repository member is IP_SpareMiniScc; both
        /// names refer to the same stored value.
        /// </summary>
        public virtual IPAddress IP_FieldHardware_SpareMiniScc
        {
            get
            {
                return this.repository.IP_SpareMiniScc;
            }

            set
            {
                this.repository.IP_SpareMiniScc = value;
            }
        }

        public virtual AuxIOConfigType AuxHubConfig
        {
            get
            {
                return this.repository.AuxHubConfig;
            }

            set
            {
                this.repository.AuxHubConfig = value;
            }
        }

        /// <summary>
        /// Nullable override thresholds, each paired with a non-nullable, get-only Default
        /// threshold below. Null passes through in both directions, and no member here merges the
        /// override with its default, so choosing the effective value is left to the reader. The
        /// repository names use underscores that the public names drop.
        /// </summary>
        public virtual int? OverrideThresholdCargoBonusLong
        {
            get
            {
                return this.repository.OverrideThreshold_CargoBonus_Long;
            }
            set
            {
                this.repository.OverrideThreshold_CargoBonus_Long = value;
            }
        }

        public virtual int? OverrideThresholdCargoAuto
        {
            get
            {
                return this.repository.OverrideThreshold_CargoAuto;
            }
            set
            {
                this.repository.OverrideThreshold_CargoAuto = value;
            }
        }

        public virtual int? OverrideThresholdCargoBonusShort
        {
            get
            {
                return this.repository.OverrideThreshold_CargoBonus_Short;
            }
            set
            {
                this.repository.OverrideThreshold_CargoBonus_Short = value;
            }
        }

        /// <summary>
        /// Virtual but get-only. An override can change what is reported, yet this class offers no
        /// way to write a default.
        /// </summary>
        public virtual int DefaultThreshold_CargoBonus_Long
        {
            get
            {
                return this.repository.DefaultThreshold_CargoBonus_Long;
            }
        }

        public virtual int DefaultThreshold_CargoAuto
        {
            get
            {
                return this.repository.DefaultThreshold_CargoAuto;
            }
        }

        public virtual int DefaultThreshold_CargoBonus_Short
        {
            get
            {
                return this.repository.DefaultThreshold_CargoBonus_Short;
            }
        }

        /// <summary>
        /// A bool? gives three states: true, false, or null for no override. The matching Default
        /// members further down are plain bool.
        /// </summary>
        public bool? OverrideLowerMotorPulse
        {
            get
            {
                return this.repository.OverrideLowerMotorPulse;
            }
            set
            {
                this.repository.OverrideLowerMotorPulse = value;
            }
        }

        public bool? OverrideUpperMotorPulse
        {
            get
            {
                return this.repository.OverrideUpperMotorPulse;
            }
            set
            {
                this.repository.OverrideUpperMotorPulse = value;
            }
        }

        /// <summary>
        /// Pulse on and off durations and the field test motor duration are nullable ints with no
        /// unit or bound applied here; null and negative values reach the repository as given.
        /// </summary>
        public int? OverridePulseDurationOn
        {
            get
            {
                return this.repository.OverridePulseDurationOn;
            }
            set
            {
                this.repository.OverridePulseDurationOn = value;
            }
        }

        public int? OverridePulseDurationOff
        {
            get
            {
                return this.repository.OverridePulseDurationOff;
            }
            set
            {
                this.repository.OverridePulseDurationOff = value;
            }
        }
        
        public int? OverrideFieldTestMotorDuration
        {
            get
            {
                return this.repository.OverrideFieldTestMotorDuration;
            }
            set
            {
                this.repository.OverrideFieldTestMotorDuration = value;
            }
        }

        /// <summary>
        /// Read-only defaults for the motor pulse and field test overrides above. They are fetched
        /// from the repository on every access and never stored here.
        /// </summary>
        public bool DefaultLowerMotorPulse
        {
            get
            {
                return this.repository.DefaultLowerMotorPulse;
            }
        }

        public bool DefaultUpperMotorPulse
        {
            get
            {
                return this.repository.DefaultUpperMotorPulse;
            }
        }

        public int DefaultPulseDurationOn
        {
            get
            {
                return this.repository.DefaultPulseDurationOn;
            }
        }

        public int DefaultPulseDurationOff
        {
            get
            {
                return this.repository.DefaultPulseDurationOff;
            }
        }

        public int DefaultFieldTestMotorDuration
        {
            get
            {
                return this.repository.DefaultFieldTestMotorDuration;
            }
        }

        /// <summary>
        /// The public name uses Using while the repository members are DefaultUseManualScoring and
        /// OverrideUseManualScoring.
        /// </summary>
        public bool DefaultUsingManualScoring
        {
            get
            {
                return this.repository.DefaultUseManualScoring;
            }
        }

        public bool? OverrideUsingManualScoring
        {
            get
            {
                return this.repository.OverrideUseManualScoring;
            }
            set
            {
                this.repository.OverrideUseManualScoring = value;
            }
        }

        /// <summary>
        /// The storage endpoint, account name and account key are plain strings read and written as
        /// given. The key comes back as an ordinary string, not a SecureString.
        /// </summary>
        public virtual string AzureStorageEndpoint
        {
            get
            {
                return this.repository.AzureStorageEndpoint;
            }

            set
            {
                this.repository.AzureStorageEndpoint = value;
            }
        }

        public virtual string AzureAccountName
        {
            get
            {
                return this.repository.AzureAccountName;
            }

            set
            {
                this.repository.AzureAccountName = value;
            }
        }

        public virtual string AzureAccountKey
        {
            get
            {
                return this.repository.AzureAccountKey;
            }

            set
            {
                this.repository.AzureAccountKey = value;
            }
        }

        /// <summary>
        /// A bool kept apart from the three account strings, so turning it on does not check that
        /// they are filled in.
        /// </summary>
        public virtual bool SyncWithAzure
        {
            get
            {
                return this.repository.SyncWithAzure;
            }

            set
            {
                this.repository.SyncWithAzure = value;
            }
        }

        /// <summary>
        /// The same stored value that InOffSeasonTimeOfYear reads, so writing it changes that
        /// method's answer. For example, storing a time in month 11 makes it return true, while
        /// storing null or a month-2 time makes it return false.
        /// </summary>
        public virtual DateTime? TimeOfLastDataDownload
        {
            get
            {
                return this.repository.TimeOfLastDataDownload;
            }

            set
            {
                this.repository.TimeOfLastDataDownload = value;
            }
        }

        /// <summary>
        /// The missed-packet alert count and the watchdog count are ints with no lower bound
        /// applied; the watchdog member's spelling matches the repository member it calls.
        /// </summary>
        public virtual int MissedDSReceivePacketAlertCount
        {
            get
            {
                return this.repository.MissedDSReceivePacketAlertCount;
            }

            set
            {
                this.repository.MissedDSReceivePacketAlertCount = value;
            }
        }

        public virtual int InititalDSReceiveWatchdogCount
        {
            get
            {
                return this.repository.InititalDSReceiveWatchdogCount;
            }

            set
            {
                this.repository.InititalDSReceiveWatchdogCount = value;
            }
        }

        /// <summary>
        /// The receive, send and listen ports are separate ints, so nothing here stops two of them
        /// from holding the same number.
        /// </summary>
        public virtual int DSUDPReceivePort
        {
            get
            {
                return this.repository.DSUDPReceivePort;
            }

            set
            {
                this.repository.DSUDPReceivePort = value;
            }
        }

        public virtual int DSUDPSendPort
        {
            get
            {
                return this.repository.DSUDPSendPort;
            }

            set
            {
                this.repository.DSUDPSendPort = value;
            }
        }

        public virtual int DSTCPListenPort
        {
            get
            {
                return this.repository.DSTCPListenPort;
            }

            set
            {
                this.repository.DSTCPListenPort = value;
            }
        }

        public virtual FieldTypes FieldType
        {
            get
            {
                return this.repository.FieldType;
            }

            set
            {
                this.repository.FieldType = value;
            }
        }

        /// <summary>
        /// The USB and HDD backup directories are stored as path strings; whether the folder exists
        /// or the path is well formed is not checked here.
        /// </summary>
        public virtual string USBDatabaseBackupDirectory
        {
            get
            {
                return this.repository.USBDatabaseBackupDirectory;
            }

            set
            {
                this.repository.USBDatabaseBackupDirectory = value;
            }
        }

        public virtual string HDDDatabaseBackupDirectory
        {
            get
            {
                return this.repository.HDDDatabaseBackupDirectory;
            }

            set
            {
                this.repository.HDDDatabaseBackupDirectory = value;
            }
        }

        public virtual AuxSCCConfigType AuxSCCConfig
        {
            get
            {
                return this.repository.AuxSCCConfig;
            }

            set
            {
                this.repository.AuxSCCConfig = value;
            }
        }

        /// <summary>
        /// The public name ends in Config while its type is MatchMakerTypes; the value passes
        /// through as that enum.
        /// </summary>
        public virtual MatchMakerTypes MatchMakerConfig
        {
            get
            {
                return this.repository.MatchMakerConfig;
            }

            set
            {
                this.repository.MatchMakerConfig = value;
            }
        }

        /// <summary>
        /// The primary, secondary and practice field connection strings are stored as plain text
        /// and not parsed or tested here.
        /// </summary>
        public virtual string PrimaryFieldConnectionString
        {
            get
            {
                return this.repository.PrimaryFieldConnectionString;
            }

            set
            {
                this.repository.PrimaryFieldConnectionString = value;
            }
        }

        public virtual string SecondaryFieldConnectionString
        {
            get
            {
                return this.repository.SecondaryFieldConnectionString;
            }

            set
            {
                this.repository.SecondaryFieldConnectionString = value;
            }
        }

        public virtual string PracticeFieldConnectionString
        {
            get
            {
                return this.repository.PracticeFieldConnectionString;
            }

            set
            {
                this.repository.PracticeFieldConnectionString = value;
            }
        }

        /// <summary>
        /// Passes the event id, the tournament level, the match-number bound and the team
        /// dictionary straight through. The same dictionary instance is handed on, not a copy, so
        /// any change the repository makes to it is visible to the caller.
        /// </summary>
        public void TruncateScheduleForTeam(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam, int maxMatchNumberInclusive, Dictionary<System.Guid, int> teamAndMatches)
        {
            repository.TruncateScheduleForTeam(RALVIDOREventIdParam, tourneyLevelParam, maxMatchNumberInclusive, teamAndMatches);
        }

        /// <summary>
        /// Get-only and typed as SecureString, so this class offers no way to change the password;
        /// FTAPassword below follows the same shape.
        /// </summary>
        public SecureString SettingsPassword
        {
            get
            {
                return this.repository.SettingsPassword;
            }
        }

        public SecureString FTAPassword
        {
            get
            {
                return this.repository.FTAPassword;
            }
        }

        /// <summary>
        /// Takes a nullable event id and passes null through, so the repository decides what a
        /// missing event id yields.
        /// </summary>
        public SecureString OverrideSettingsPassword(Guid? RALVIDOREventId)
        {
            return this.repository.OverrideSettingsPassword(RALVIDOREventId);
        }

        /// <summary>
        /// The DHCP flag and the static IP, subnet, NS1, NS2 and gateway values are separate
        /// properties, so flipping the flag leaves the stored static values untouched. These
        /// addresses are strings, unlike the IPAddress properties above, so no parsing happens when
        /// they are set.
        /// </summary>
        public virtual bool SmartRouter_UseDHCP
        {
            get
            {
                return this.repository.SmartRouter_UseDHCP;
            }
            set
            {
                this.repository.SmartRouter_UseDHCP = value;
            }
        }

        public virtual bool SmartRouter_VpnEnabled
        {
            get
            {
                return this.repository.SmartRouter_VpnEnabled;
            }
            set
            {
                this.repository.SmartRouter_VpnEnabled = value;
            }
        }
        
        /// <summary>
        /// The VPN enabled flag and the profile string are stored independently, so a profile can
        /// remain stored while the flag is off.
        /// </summary>
        public virtual string SmartRouter_VpnProfile
        {
            get
            {
                return this.repository.SmartRouter_VpnProfile;
            }
            set
            {
                this.repository.SmartRouter_VpnProfile = value;
            }
        }

        public virtual string SmartRouter_IP_Config
        {
            get
            {
                return this.repository.SmartRouter_IP_Config;
            }
            set
            {
                this.repository.SmartRouter_IP_Config = value;
            }
        }

        public virtual string SmartRouter_Subnet_Config
        {
            get
            {
                return this.repository.SmartRouter_Subnet_Config;
            }
            set
            {
                this.repository.SmartRouter_Subnet_Config = value;
            }
        }

        public virtual string SmartRouter_NS1_Config
        {
            get
            {
                return this.repository.SmartRouter_NS1_Config;
            }
            set
            {
                this.repository.SmartRouter_NS1_Config = value;
            }
        }

        public virtual string SmartRouter_NS2_Config
        {
            get
            {
                return this.repository.SmartRouter_NS2_Config;
            }
            set
            {
                this.repository.SmartRouter_NS2_Config = value;
            }
        }

        public virtual string SmartRouter_Gateway_Config
        {
            get
            {
                return this.repository.SmartRouter_Gateway_Config;
            }
            set
            {
                this.repository.SmartRouter_Gateway_Config = value;
            }
        }

        /// <summary>
        /// Mirrors the smart router group for the internal router: a DHCP flag plus static address
        /// strings, each stored on its own with no parsing.
        /// </summary>
        public virtual bool InternalRouter_UseDHCP
        {
            get
            {
                return this.repository.InternalRouter_UseDHCP;
            }
            set
            {
                this.repository.InternalRouter_UseDHCP = value;
            }
        }

        public virtual string InternalRouter_IP_Config
        {
            get
            {
                return this.repository.InternalRouter_IP_Config;
            }
            set
            {
                this.repository.InternalRouter_IP_Config = value;
            }
        }

        public virtual string InternalRouter_Subnet_Config
        {
            get
            {
                return this.repository.InternalRouter_Subnet_Config;
            }
            set
            {
                this.repository.InternalRouter_Subnet_Config = value;
            }
        }

        public virtual string InternalRouter_NS1_Config
        {
            get
            {
                return this.repository.InternalRouter_NS1_Config;
            }
            set
            {
                this.repository.InternalRouter_NS1_Config = value;
            }
        }

        public virtual string InternalRouter_NS2_Config
        {
            get
            {
                return this.repository.InternalRouter_NS2_Config;
            }
            set
            {
                this.repository.InternalRouter_NS2_Config = value;
            }
        }

        public virtual string InternalRouter_Gateway_Config
        {
            get
            {
                return this.repository.InternalRouter_Gateway_Config;
            }
            set
            {
                this.repository.InternalRouter_Gateway_Config = value;
            }
        }

        /// <summary>
        /// The path and timeout go to the repository unchanged, and the timeout's unit is set
        /// there. The method returns nothing, so a failure can reach the caller only as an
        /// exception thrown by the repository.
        /// </summary>
        public void FullBackupSystem(string path, int timeout)
        {
            this.repository.FullBackupSystem(path, timeout);
        }
    }
}
