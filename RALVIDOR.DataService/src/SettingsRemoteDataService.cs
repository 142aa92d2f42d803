/*
 * Serves settings from a remote settings web API through the ISettingsDataService contract by
 * handing each supported member to the RemoteDataServiceImp helpers together with this instance,
 * which carries the proxy URI, logger and API prefix given to the base class. Property getters get
 * their server key by reflecting on the running accessor, so the getter of a property X asks for
 * get_X, while the scoring thresholds spell their keys out. The screen-display methods take a
 * configuration id: reads pass the method name and the id as separate arguments, writes join them
 * into one Name/id route and pass the value, and one reset issues a delete. Every property setter
 * throws NotSupportedException, as does every member in the last region, so settings can be
 * written only through the per-configuration Set methods.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Net;
using System.Security;
using System.Reflection;
using System.Windows.Media;

namespace RALVIDOR.DataService
{
    /// <summary>
    ///     Service that connects with the Settings Remote Data API
    /// </summary>
    public class SettingsRemoteDataService : RemoteDataService, ISettingsDataService
    {
        #region Constructor

        /// <summary>
        /// Constructor mark as resolvable type for dependency injection.
        /// </summary>
        /// <param name="proxyUriParam">Uri to the API proxy's root location.</param>
        /// <param name="loggerParam">Logger instance</param>
        public SettingsRemoteDataService(Uri proxyUriParam,
                                 ILogger<SettingsRemoteDataService> loggerParam)
            : base(proxyUriParam, loggerParam)
        {
        }

        #endregion

        /// <summary>
        /// API Prefix for the client
        /// </summary>
        protected override string API_PREFIX { get; } = "api/v1.0/settings";

        #region Interface Methods - ISettingsDataService

        #region Getters/Setters - ISettingsDataService
        /// <summary>
        /// Inside a property getter, MethodBase.GetCurrentMethod().Name is the accessor's name, so
        /// this call asks for get_BackgroundVideoMessage; renaming the property changes the key
        /// sent to the server. The setter throws NotSupportedException, so through this service the
        /// value can be read but not written.
        /// </summary>
        public string BackgroundVideoMessage { get => RemoteDataServiceImp<string>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        /// <summary>
        /// Same reflected-key pattern as above: the type argument VideoSwitchOptions is the type
        /// the helper returns, so it has to agree with what the server keeps under
        /// get_VideoSwitchOption.
        /// </summary>
        public VideoSwitchOptions VideoSwitchOption { get => RemoteDataServiceImp<VideoSwitchOptions>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        #endregion

        #region Time Properties
        /// <summary>
        /// Reads get_FieldType. Like the other time properties here it can only be read through
        /// this service, and assigning it throws NotSupportedException rather than being ignored.
        /// </summary>
        public FieldTypes FieldType { get => RemoteDataServiceImp<FieldTypes>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        /// <summary>
        /// AutoTime and TeleopTime come back as ushort, so the value has to fit 0 to 65535.
        /// DefaultAutoTime and DefaultTeleopTime live in the unsupported region below, where
        /// reading them throws.
        /// </summary>
        public ushort AutoTime { get => RemoteDataServiceImp<ushort>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        /// <summary>
        /// No value is kept on this instance: each read of a property here calls the helper again,
        /// so reading AutoTime and then TeleopTime makes two separate calls.
        /// </summary>
        public ushort TeleopTime { get => RemoteDataServiceImp<ushort>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        #endregion

        #region IP Address
        /// <summary>
        /// Only this timeout and SignalRClientHandshakeTimeout are read remotely; the other SignalR
        /// settings further down throw NotSupportedException, so code that needs the whole SignalR
        /// setup cannot get it from this service.
        /// </summary>
        public int SignalRServerTimeout { get => RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }

        /// <summary>
        /// Reads get_SignalRClientHandshakeTimeout as an int and returns the helper's result as it
        /// is, with no range check on this side.
        /// </summary>
        public int SignalRClientHandshakeTimeout { get => RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        #endregion

        #region Scoring
        /// <summary>
        /// The key is written out instead of reflected, because GetCurrentMethod here would give
        /// get_OverrideThresholdCargoBonusLong. The int? type lets the server answer null.
        /// </summary>
        public int? OverrideThresholdCargoBonusLong { get => RemoteDataServiceImp<int?>.get(this, "get_OverrideThresholdStage1"); set => throw new NotSupportedException(); }
        /// <summary>
        /// Stage2 matches DefaultThreshold_CargoAuto's Stage2 below. When renaming, keep the
        /// Override and Default stage numbers in step, or an override and its default will name
        /// different thresholds.
        /// </summary>
        public int? OverrideThresholdCargoAuto { get => RemoteDataServiceImp<int?>.get(this, "get_OverrideThresholdStage2"); set => throw new NotSupportedException(); }
        /// <summary>
        /// The stage numbers run long = 1, auto = 2, short = 3, so the two cargo bonus keys are not
        /// neighbours; this getter asks for get_OverrideThresholdStage3.
        /// </summary>
        public int? OverrideThresholdCargoBonusShort { get => RemoteDataServiceImp<int?>.get(this, "get_OverrideThresholdStage3"); set => throw new NotSupportedException(); }
        /// <summary>
        /// The web server serves the thresholds under their older stage names (Stage1 = cargo bonus
        /// long, Stage2 = cargo auto, Stage3 = cargo bonus short), so those keys are written out.
        /// </summary>
        public int DefaultThreshold_CargoBonus_Long { get => RemoteDataServiceImp<int>.get(this, "get_DefaultThreshold_Stage1"); }
        /// <summary>
        /// The default thresholds have no setter at all, unlike the overrides whose setters throw
        /// at run time. The result type is int, not int?, so there is no null case in the
        /// signature.
        /// </summary>
        public int DefaultThreshold_CargoAuto { get => RemoteDataServiceImp<int>.get(this, "get_DefaultThreshold_Stage2"); }
        /// <summary>
        /// Reads get_DefaultThreshold_Stage3, the default partner of
        /// OverrideThresholdCargoBonusShort.
        /// </summary>
        public int DefaultThreshold_CargoBonus_Short { get => RemoteDataServiceImp<int>.get(this, "get_DefaultThreshold_Stage3"); }
        /// <summary>
        /// From here on the scoring properties use the reflected key again, so the property name is
        /// also the server's key: this one asks for get_OverrideLowerMotorPulse, and bool? allows a
        /// null answer.
        /// </summary>
        public bool? OverrideLowerMotorPulse { get => RemoteDataServiceImp<bool?>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        public bool? OverrideUpperMotorPulse { get => RemoteDataServiceImp<bool?>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        /// <summary>
        /// The pulse durations are plain ints with no unit or range check here; the on and off
        /// values are separate keys fetched in separate calls, so a pair read at two moments may
        /// come from two server states.
        /// </summary>
        public int? OverridePulseDurationOn { get => RemoteDataServiceImp<int?>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        public int? OverridePulseDurationOff { get => RemoteDataServiceImp<int?>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        /// <summary>
        /// Reads get_OverrideFieldTestMotorDuration; its default partner is
        /// DefaultFieldTestMotorDuration further down.
        /// </summary>
        public int? OverrideFieldTestMotorDuration { get => RemoteDataServiceImp<int?>.get(this, MethodBase.GetCurrentMethod().Name); set => throw new NotSupportedException(); }
        /// <summary>
        /// Each Default member in this group has only a getter and a non-nullable type, and pairs
        /// with the Override member above that has the same suffix.
        /// </summary>
        public bool DefaultLowerMotorPulse { get => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name); }
        public bool DefaultUpperMotorPulse { get => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name); }
        public int DefaultPulseDurationOn { get => RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name); }
        public int DefaultPulseDurationOff { get => RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name); }
        public int DefaultFieldTestMotorDuration { get => RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name); }
        /// <summary>
        /// DefaultUsingManualScoring and the override below form the same default/override pair as
        /// the motor pulse settings.
        /// </summary>
        public bool DefaultUsingManualScoring { get => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name); }
        /// <summary>
        /// This one uses the null-conditional ?.Name, so if GetCurrentMethod returned null the
        /// helper would get a null key instead of this line throwing; otherwise it asks for
        /// get_OverrideUsingManualScoring.
        /// </summary>
        public bool? OverrideUsingManualScoring { get => RemoteDataServiceImp<bool?>.get(this, MethodBase.GetCurrentMethod()?.Name); set => throw new NotSupportedException(); }
        #endregion

        #region Screen Display
        /// <summary>
        /// Inside an ordinary method GetCurrentMethod().Name is the method name with no get_
        /// prefix, so this read uses GetScreenDisplay, and configIdParam goes to the helper as a
        /// separate argument.
        /// </summary>
        public ScreenDisplays GetScreenDisplay(string configIdParam) =>
            RemoteDataServiceImp<ScreenDisplays>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// Writes build the route here: for configIdParam "A" it is SetScreenDisplay/A, and
        /// screenDisplayParam is passed as the value of the put. The id is put into the string
        /// exactly as given, with no escaping at this point.
        /// </summary>
        public void SetScreenDisplay(string configIdParam, ScreenDisplays screenDisplayParam) =>
            RemoteDataServiceImp<ScreenDisplays>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", screenDisplayParam);

        /// <summary>
        /// Same read pattern for the audience window position. The Get and Set for one setting must
        /// use the same type argument, here AudienceWindowCoords, or the value read back will not
        /// be the type written.
        /// </summary>
        public AudienceWindowCoords GetAudienceWindowCoords(string configIdParam) =>
            RemoteDataServiceImp<AudienceWindowCoords>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// Reads and writes go to differently named routes, GetAudienceWindowCoords and
        /// SetAudienceWindowCoords/{id}, so renaming either method changes the route that method
        /// calls.
        /// </summary>
        public void SetAudienceWindowCoords(string configIdParam, AudienceWindowCoords coordsParam) =>
            RemoteDataServiceImp<AudienceWindowCoords>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", coordsParam);

        /// <summary>
        /// The colour is the WPF System.Windows.Media.Color struct, so the helper has to return and
        /// accept that type for this setting.
        /// </summary>
        public Color GetBackgroundGreenScreenColor(string configIdParam) =>
            RemoteDataServiceImp<Color>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetBackgroundGreenScreenColor(string configIdParam, Color colorParam) =>
            RemoteDataServiceImp<Color>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", colorParam);

        /// <summary>
        /// Returns a plain bool, so this route has no null state for a configuration that has no
        /// stored value.
        /// </summary>
        public bool GetAudienceCmpIsCenterScreen(string configIdParam) =>
            RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetAudienceCmpIsCenterScreen(string configIdParam, bool boolParam) =>
            RemoteDataServiceImp<bool>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", boolParam);

        /// <summary>
        /// The background style is read as an AudienceVideoBackgroundType for the given
        /// configuration id, by the same reflected-name route as the other Get methods.
        /// </summary>
        public AudienceVideoBackgroundType GetAudienceBackgroundStyle(string configIdParam) =>
            RemoteDataServiceImp<AudienceVideoBackgroundType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetAudienceBackgroundStyle(string configIdParam, AudienceVideoBackgroundType styleParam) =>
            RemoteDataServiceImp<AudienceVideoBackgroundType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", styleParam);

        /// <summary>
        /// Reads the real-time scoring display type for the id; its write partner is
        /// SetRealTimeScoringDisplayType just below.
        /// </summary>
        public RealTimeScoringDisplayType GetRealTimeScoringDisplayType(string configIdParam) =>
            RemoteDataServiceImp<RealTimeScoringDisplayType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetRealTimeScoringDisplayType(string configIdParam, RealTimeScoringDisplayType selectParam) =>
            RemoteDataServiceImp<RealTimeScoringDisplayType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        /// <summary>
        /// The NDI mode, frame grab interval and frame rate numerator are separate keys per
        /// configuration id, each read and written in its own call, so changing all three means
        /// three puts with nothing tying them together.
        /// </summary>
        public NDIModeType GetNDIModeType(string configIdParam) =>
            RemoteDataServiceImp<NDIModeType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetNDIModeType(string configIdParam, NDIModeType selectParam) =>
            RemoteDataServiceImp<NDIModeType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        /// <summary>
        /// The interval comes back as the helper returns it; nothing here checks for zero or
        /// negative values, and SetNDIFrameGrabMsInterval sends whatever it is given.
        /// </summary>
        public int GetNDIFrameGrabMsInterval(string configIdParam) =>
            RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetNDIFrameGrabMsInterval(string configIdParam, int selectParam) =>
            RemoteDataServiceImp<int>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        public int GetNDIFrameRateNumerator(string configIdParam) =>
            RemoteDataServiceImp<int>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetNDIFrameRateNumerator(string configIdParam, int selectParam) =>
            RemoteDataServiceImp<int>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        /// <summary>
        /// The vertical position and horizontal flip selectors each have their own enum type, so a
        /// value for one cannot be passed to the other's Set method.
        /// </summary>
        public RealTimeScoringVerticalPositionSelectorType GetRealTimeScoringVerticalPositionSelector(string configIdParam) =>
            RemoteDataServiceImp<RealTimeScoringVerticalPositionSelectorType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetRealTimeScoringVerticalPositionSelector(string configIdParam, RealTimeScoringVerticalPositionSelectorType selectParam) =>
            RemoteDataServiceImp<RealTimeScoringVerticalPositionSelectorType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        public RealTimeScoringHorizontalFlipSelectorType GetRealTimeScoringHorizontalFlipSelector(string configIdParam) =>
            RemoteDataServiceImp<RealTimeScoringHorizontalFlipSelectorType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// This Set comes before its Get and sits between the horizontal flip pair. The order of
        /// members in the class has no effect, because each one builds its route from its own name.
        /// </summary>
        public void SetAllianceHybridShowChromaTypeSelector(string configIdParam, AllianceHybridShowChromaType selectParam) =>
            RemoteDataServiceImp<AllianceHybridShowChromaType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        public AllianceHybridShowChromaType GetAllianceHybridShowChromaTypeSelector(string configIdParam) =>
            RemoteDataServiceImp<AllianceHybridShowChromaType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// Completes the horizontal flip pair read by GetRealTimeScoringHorizontalFlipSelector; the
        /// route is SetRealTimeScoringHorizontalFlipSelector/{id}.
        /// </summary>
        public void SetRealTimeScoringHorizontalFlipSelector(string configIdParam, RealTimeScoringHorizontalFlipSelectorType selectParam) =>
            RemoteDataServiceImp<RealTimeScoringHorizontalFlipSelectorType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        /// <summary>
        /// The award display type and the animation rendering type below follow the same Get/Set
        /// pattern, each under its own enum.
        /// </summary>
        public AudienceAwardDisplayType GetAudienceAwardDisplayType(string configIdParam) =>
            RemoteDataServiceImp<AudienceAwardDisplayType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetAudienceAwardDisplayType(string configIdParam, AudienceAwardDisplayType style) =>
            RemoteDataServiceImp<AudienceAwardDisplayType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", style);

        public AnimationRenderingType GetAnimationRenderingType(string configIdParam) =>
            RemoteDataServiceImp<AnimationRenderingType>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        public void SetAnimationRenderingType(string configIdParam, AnimationRenderingType style) =>
            RemoteDataServiceImp<AnimationRenderingType>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", style);

        /// <summary>
        /// The language is a free string, not an enum, so whatever text the server holds comes back
        /// unchecked.
        /// </summary>
        public string GetLanguageSelector(string configIdParam) =>
            RemoteDataServiceImp<string>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// selectParam is passed to the helper unchanged, empty or null included; no list of
        /// allowed languages is checked here.
        /// </summary>
        public void SetLanguageSelector(string configIdParam, string selectParam) =>
            RemoteDataServiceImp<string>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", selectParam);

        /// <summary>
        /// Uses the non-generic helper's delete, because nothing is returned or sent as a value:
        /// the method name and the id are passed the same way a read passes them. The Get methods
        /// above are the way to see what the configuration holds afterwards.
        /// </summary>
        public void ResetDefaultAudienceConfiguration(string configIdParam) =>
            RemoteDataServiceImp.delete(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// The OBS integration flag, address and password are three independent keys: setting the
        /// flag sends no address or password, so callers set each one on its own.
        /// </summary>
        public void SetAudienceOBSIntegrationEnabled(string configIdParam, bool enabled) =>
            RemoteDataServiceImp<bool>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", enabled);

        public bool GetAudienceOBSIntegrationEnabled(string configIdParam) =>
            RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// The address is a plain string passed through without parsing or validation here.
        /// </summary>
        public void SetAudienceOBSIntegrationAddress(string configIdParam, string address) =>
            RemoteDataServiceImp<string>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", address);

        public string GetAudienceOBSIntegrationAddress(string configIdParam) =>
            RemoteDataServiceImp<string>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);

        /// <summary>
        /// The password goes through the same put route as the other settings, as a plain string,
        /// and the getter below returns it as a plain string.
        /// </summary>
        public void SetAudienceOBSIntegrationPassword(string configIdParam, string password) =>
            RemoteDataServiceImp<string>.put(this, $"{MethodBase.GetCurrentMethod().Name}/{configIdParam}", password);

        public string GetAudienceOBSIntegrationPassword(string configIdParam) =>
            RemoteDataServiceImp<string>.get(this, MethodBase.GetCurrentMethod().Name, configIdParam);
        #endregion
        #endregion

        #region Not served by the web server
        // The members below have no route on the web server: only the local service serves them.
        public string USBDatabaseBackupDirectory { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Both the getter and the setter throw NotSupportedException, so every member from here on
        /// fails on read as well as on write.
        /// </summary>
        public string HDDDatabaseBackupDirectory { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public AuxSCCConfigType AuxSCCConfig { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public MatchMakerTypes MatchMakerConfig { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public FieldAPTypes FieldAPType { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public RouterTypes RouterType { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Throws before looking at any argument, so this service never returns an authorization
        /// result, whatever the username, key or app type.
        /// </summary>
        public ApiAuthorizationType AuthorizeApiRequest(string username, Guid authorizationKey, AppTypes appType) => throw new NotSupportedException();
        /// <summary>
        /// Throws on every call and returns no answer about the time of year.
        /// </summary>
        public bool InOffSeasonTimeOfYear() => throw new NotSupportedException();
        public string RALVIDORInstallersPath { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public TestRobotsGroupType TestRobotsGroup { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public TeamSignHWTypes TeamSignHWType { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public TeamSignTimeFormat TeamSignTimeFormat { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public PLCInterfaceType PLCInterfaceType { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Members with only a getter, such as CurrentSeasonYear, are expression-bodied and throw
        /// on read, and there is no setter to call.
        /// </summary>
        public int CurrentSeasonYear => throw new NotSupportedException();
        public bool SmartRouter_UseDHCP { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool SmartRouter_VpnEnabled { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouter_VpnProfile { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouter_IP_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouter_Subnet_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouter_NS1_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouter_NS2_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouter_Gateway_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool InternalRouter_UseDHCP { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string InternalRouter_IP_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string InternalRouter_Subnet_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string InternalRouter_NS1_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string InternalRouter_NS2_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string InternalRouter_Gateway_Config { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// These defaults throw even though AutoTime and TeleopTime themselves are read from the
        /// server above.
        /// </summary>
        public ushort DefaultAutoTime => throw new NotSupportedException();
        public ushort DefaultTeleopTime => throw new NotSupportedException();
        public ushort AutoTeleopTransitionTime { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ushort Warning1Time { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ushort Warning2Time { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ushort TimeoutWarning1Time { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ushort TimeoutTime { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ushort DefaultTimeoutTime => throw new NotSupportedException();
        public ushort SensorDelayAuto { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ushort DefaultSensorDelayAuto => throw new NotSupportedException();
        public ushort SensorDelayMatch { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ushort DefaultSensorDelayMatch => throw new NotSupportedException();
        public int CurrentWizardStep { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int MissedDSReceivePacketAlertCount { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int InititalDSReceiveWatchdogCount { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int DSUDPReceivePort { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int DSUDPSendPort { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int DSTCPListenPort { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int CiscoTelnetTimeout { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// The IPAddress members throw rather than return null, so callers get an exception here,
        /// never a null address.
        /// </summary>
        public IPAddress IP_TeamSign { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int TeamSignPort { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string RouterLogin { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string RouterPassword { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_Router { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int RouterPort { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_ScoreSwitch { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string ScoreSwitchLogin { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string ScoreSwitchPassword { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int ScoreSwitchPortTelnet { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouterLogin { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int SmartRouterPortSSH { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SmartRouterPassword { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_SmartRouter { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string AccessPointLogin { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string AccessPointPassword { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string AccessPoint_2pt4_SSID { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string AccessPoint_2pt4_WPAKey { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public AccessPointChannelsType_24GHz AccessPoint24Channel { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public AccessPointChannelsType_5GHz AccessPoint5Channel { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public AccessPointFrequenciesType_5GHz AccessPoint5Width { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool AccessPoint_FieldWifiEnabled { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool AccessPoint_FieldWifiUseDefaults { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_AccessPoint { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int AccessPointPortTelnet { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int AccessPointPortSSH { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public AccessPointMinRates AccessPointMinRate { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_PLC { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_ArenaStack { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_BlueStratix8000 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_BlueStratix5400 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_BlueArmorBlock { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_RedStratix8000 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_RedStratix5400 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_RedArmorBlock { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_SpareStratix8000 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_SpareStratix5400 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_SpareArmorBlock { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_RedDS1 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_RedDS2 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_BlueDS1 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_BlueDS2 { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// These SignalR members throw, while SignalRServerTimeout and
        /// SignalRClientHandshakeTimeout are read remotely in the IP Address region above.
        /// </summary>
        public int SignalRClientTimeoutInterval { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int SignalRServerHandshakeTimeout { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int SignalRKeepAliveInterval { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool SignalREnableDetailedErrors { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_DriverLightsRedA { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_DriverLightsRedB { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_DriverLightsBlueA { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_DriverLightsBlueB { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_DriverLightsDefaultSpare { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IPAddress IP_FieldHardware_SpareMiniScc { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public AuxIOConfigType AuxHubConfig { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// The storage endpoint, account settings and sync flag throw on both accessors, like the
        /// rest of this region.
        /// </summary>
        public string AzureStorageEndpoint { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string AzureAccountName { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string AzureAccountKey { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool SyncWithAzure { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public DateTime? TimeOfLastDataDownload { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Throws without using path or timeout, so no backup is made through this service.
        /// </summary>
        public void FullBackupSystem(string path, int timeout) => throw new NotSupportedException();
        /// <summary>
        /// The SecureString members throw on read, so no password object is created or returned
        /// here.
        /// </summary>
        public SecureString SettingsPassword => throw new NotSupportedException();
        public SecureString FTAPassword => throw new NotSupportedException();
        /// <summary>
        /// Throws for any event id, null included.
        /// </summary>
        public SecureString OverrideSettingsPassword(Guid? RALVIDOREventId) => throw new NotSupportedException();
        public string PrimaryFieldConnectionString { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string SecondaryFieldConnectionString { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string PracticeFieldConnectionString { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Throws before reading any argument, so teamAndMatches is left untouched and the schedule
        /// is not changed.
        /// </summary>
        public void TruncateScheduleForTeam(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam, int maxMatchNumberInclusive, System.Collections.Generic.Dictionary<Guid, int> teamAndMatches) => throw new NotSupportedException();
        #endregion
    }
}
