namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Keys fall in ranges: 1 to 128 general settings, 1000 onward lights, aux hub and game
    /// overrides and defaults, and 5000 onward FTA_ keys. The numbers are fixed identities, so
    /// never renumber a key.
    /// </summary>
    public enum SystemConfigKey
    {
        Unknown = 0,
        AllianceHybridShowChromaTypeSelector = 1,
        RealTimeScoringDisplayType = 2,
        RealTimeScoringHorizontalFlipSelector = 3,
        RealTimeScoringVerticalPositionSelector = 4,
        BackgroundGreenScreenColor = 5,
        AudienceCmpIsCenterDisplay = 6,
        AudienceBackgroundStyle = 7,
        AudienceAwardDisplayStyle = 8,
        AnimationRenderingSelector = 9,

        LanguageSelector = 10,
        DatabaseBackupRoot = 11,
        USBDatabaseBackupDirectory = 12,
        ScreenDisplay = 13,
        AudienceWindowCoords = 14,
        AudienceOBSIntegrationEnabled = 15,
        AudienceOBSIntegrationAddress = 16,
        AudienceOBSIntegrationPassword = 17,
        NDIModeType = 18,
        NDIFrameGrabMsInterval = 19,
        NDIFrameRateNumerator = 20,

        AuxSCCConfig = 21,
        MatchMakerConfig = 22,

        SmartRouter_UseDHCP = 23,
        SmartRouter_VpnEnabled = 24,
        SmartRouter_VpnProfile = 25,
        SmartRouter_IP = 26,
        SmartRouter_Subnet = 27,
        SmartRouter_NS1 = 28,
        SmartRouter_NS2 = 29,
        SmartRouter_Gateway = 30,

        InternalRouter_UseDHCP = 31,
        InternalRouter_IP = 32,
        InternalRouter_Subnet = 33,
        InternalRouter_NS1 = 34,
        InternalRouter_NS2 = 35,
        InternalRouter_Gateway = 36,

        BackgroundVideoMessage = 37,
        VideoSwitchOption = 38,
        AutoTime = 39,
        TeleopTime = 40,
        Warning1Time = 41,
        Warning2Time = 42,
        TimeoutWarning1Time = 43,
        TimeoutTime = 44,
        SensorDelayAuto = 45,
        SensorDelayMatch = 46,

        CurrentWizardStep = 47,

        MissedDSReceivePacketAlertCount = 48,
        InititalDSReceiveWatchdogCount = 49,
        DSUDPReceivePort = 50,
        DSUDPSendPort = 51,
        DSUDPTeamPingPort = 52,
        DSTCPListenPort = 53,

        IP_TeamSign = 54,
        TeamSignPort = 55, 

        RouterLogin = 56,
        RouterPassword = 57,
        IP_Router = 58,
        RouterPort = 59,

        SmartRouterLogin = 60,
        SmartRouterPassword = 61,
        IP_SmartRouter = 62,
        SmartRouterPortSSH = 63,

        AccessPointLogin = 64,
        AccessPointPassword = 65,
        AccessPoint_2pt4_SSID = 66,
        AccessPoint_2pt4_WPAKey = 67,
        AccessPoint_24_Channel = 68,
        AccessPoint_5_Channel = 69,
        AccessPoint_5_Width = 70,
        AccessPoint_FieldWifiEnabled = 71,
        AccessPoint_FieldWifiUseDefaults = 72,
        IP_AccessPoint = 73,
        AccessPointPortTelnet = 74,
        AccessPointPortSSH = 75,
        AccessPointMinimumRate = 76,

        IP_ScoreSwitch = 77,
        ScoreSwitchLogin = 78,
        ScoreSwitchPassword = 79,
        ScoreSwitchPortTelnet = 80,

        IP_PLC = 81,
        IP_ArenaStack = 82,
        IP_BlueStratix8000 = 83,
        IP_BlueStratix5400 = 84,
        IP_BlueSideSwitch = 85,
        IP_BlueArmorBlock = 86,
        IP_RedStratix8000 = 87,
        IP_RedStratix5400 = 88,
        IP_RedSideSwitch = 89,
        IP_RedArmorBlock = 90,
        IP_SpareStratix8000 = 91,
        IP_SpareStratix5400 = 92,
        IP_SpareSideSwitch = 93,
        IP_SpareArmorBlock = 94,

        AzureAccountName = 95,
        AzureAccountKey = 96,
        AzureStorageEndpoint = 97,
        SyncWithAzure = 98,

        /// <summary>
        /// The three connection-string keys after FieldType line up with the three FieldTypes
        /// members.
        /// </summary>
        FieldType = 99,
        PrimaryFieldConnectionString = 100,
        SecondaryFieldConnectionString = 101,
        PracticeFieldConnectionString = 102,
        AzureTimeLastDataDownload = 103,
        AutoTeleopTransitionTime = 104,

        FieldAPType = 105,
        RouterType = 106,
        CiscoTelnetTimeout = 107,
        IP_RedDS1 = 108,
        IP_RedDS2 = 109,
        IP_BlueDS1 = 110,
        IP_BlueDS2 = 111,
        RALVIDORInstallersPath = 112,
        TestRobotsGroup = 113,
        SignalRClientTimeoutInterval = 114,
        SignalRServerHandshakeTimeout = 115,
        SignalRKeepAliveInterval = 116,
        SignalREnableDetailedErrors = 117,
        SignalRServerTimeout = 118,
        SignalRClientHandshakeTimeout = 119,
        TeamSignHWType = 120,
        TeamSignTimeFormat = 121,
        PLCInterfaceType = 122,
        MatchPreview = 123,
        AudienceInspire = 124,
        ShowRankingScoreSelector = 125,
        JWTUser = 126,
        AudienceAwardsBackgroundUrl = 127,
        AudienceAwardsBackgroundVideoMessage = 128,

        /// <summary>
        /// The jump from 128 to 1000 leaves 129 to 999 free for new general keys.
        /// </summary>
        IP_LightsDriverBlueA = 1000,
        IP_LightsDriverBlueB = 1001,
        IP_LightsDriverRedA = 1002,
        IP_LightsDriverRedB = 1003,
        IP_LightsDriverDefaultSpare = 1004,
        IP_SpareMiniScc = 1005,
        AuxHubConfig = 1006,

        /// <summary>
        /// Each Override key has a Default key with the same suffix, three higher here. For
        /// example, OverrideThresholdCargoAuto 1008 pairs with DefaultThresholdCargoAuto 1011.
        /// </summary>
        OverrideThresholdCargoBonusLong = 1007,
        OverrideThresholdCargoAuto = 1008,
        OverrideThresholdCargoBonusShort = 1009,
        DefaultThresholdCargoBonusLong = 1010,
        DefaultThresholdCargoAuto = 1011,
        DefaultThresholdCargoBonusShort = 1012,

        OverrideMotorLowerPulse = 1013,
        OverrideMotorUpperPulse = 1014,
        OverridePulseDurationOn = 1015,
        OverridePulseDurationOff = 1016,
        OverrideFieldTestMotorDuration = 1017,

        /// <summary>
        /// Defaults sit five above their overrides. For example, OverrideMotorLowerPulse 1013 pairs
        /// with DefaultMotorLowerPulse 1018. The gap differs per group (3, 5, 1), so pair keys by
        /// name, not by a fixed offset.
        /// </summary>
        DefaultMotorLowerPulse = 1018,
        DefaultMotorUpperPulse = 1019,
        DefaultPulseDurationOn = 1020,
        DefaultPulseDurationOff = 1021,
        DefaultFieldTestMotorDuration = 1022,

        OverrideUseManualScoring = 1023,
        /// <summary>
        /// The manual scoring pair differs by only one: 1023 and 1024.
        /// </summary>
        DefaultUseManualScoring = 1024,

        /// <summary>
        /// FTA_ keys start at 5000 and keep the same numbering rules.
        /// </summary>
        FTA_IP_RALVIDOR = 5000,
        FTA_Port_RALVIDOR = 5001,
        FTA_Port_RALVIDOR_SignalR = 5002,

        FTA_App_Username = 5003,
        FTA_App_AppRole = 5004,
        FTA_App_AccessKey = 5005,
        FTA_App_AppType = 5006,
        FTA_UserRealName = 5007,

        FTA_Device_RALVIDOREventId = 5008,
        FTA_Device_EventCode = 5009,
        FTA_Device_TournamentLevel = 5010,
        FTA_Device_AllianceCount = 5011,
        FTA_Device_ScheduleIndex = 5012
    }

    /// <summary>
    /// These numbers overlap SystemConfigKey (both use 1 to 6), so a raw value alone doesn't tell
    /// which enum it belongs to.
    /// </summary>
    public enum SystemConfigKeyAzure
    {
        Unknown = 0,
        CurrentSeasonYearWeb = 1,
        CurrentSeasonYearSync = 2,
        CurrentSeasonYearITDBSync = 3,
        AltSeasonYearITDBSync = 4,
        MaxSeasonYearWeb = 5,
        HistoricalDbMaxSeasonYear = 6,

        /// <summary>
        /// From 2000 the keys pair a Requested key with a success key. RestrictedParticipantList
        /// has no pair.
        /// </summary>
        SyncNightly_Requested = 2000,
        SyncNightly_LastSuccess = 2001,
        SyncApiUsers_Requested = 2002,
        SyncApiUsers_LastSuccess = 2003,
        SlackConfig_Requested = 2004,
        SlackConfig_Success = 2005,
        DistrictRankingsNightly_Requested = 2006,
        DistrictRankingsNightly_Success = 2007,
        RestrictedParticipantList = 2008
    }
}
