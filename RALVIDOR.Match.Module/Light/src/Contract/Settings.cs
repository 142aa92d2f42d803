using System.Configuration;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Settings of the older "RALVIDOR Light" classes (match times, schedule and upload switches, export templates,
    /// the FTP site, the publish/subscribe server, score controllers, the team sign, driver-station status monitoring
    /// and the FCUI serial port). A host gives the values in its config file; the defaults are empty, zero or off, the
    /// serial defaults are the ones FCUIService falls back to, and the team sign port is TeamSignService's own default.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DefaultSettingValue("0")] public int AutoTime { get { return (int)this["AutoTime"]; } set { this["AutoTime"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int AutoTimeDefault { get { return (int)this["AutoTimeDefault"]; } set { this["AutoTimeDefault"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int CurrentSeasonYear { get { return (int)this["CurrentSeasonYear"]; } set { this["CurrentSeasonYear"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int EliminationType { get { return (int)this["EliminationType"]; } set { this["EliminationType"] = value; } }
        [UserScopedSetting, DefaultSettingValue("9600")] public int FCUIBaudRate { get { return (int)this["FCUIBaudRate"]; } set { this["FCUIBaudRate"] = value; } }
        [UserScopedSetting, DefaultSettingValue("8")] public int FCUIDataBits { get { return (int)this["FCUIDataBits"]; } set { this["FCUIDataBits"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ManualTime { get { return (int)this["ManualTime"]; } set { this["ManualTime"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ManualTimeDefault { get { return (int)this["ManualTimeDefault"]; } set { this["ManualTimeDefault"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int PublishPort { get { return (int)this["PublishPort"]; } set { this["PublishPort"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ScoreControllerBlue1Port { get { return (int)this["ScoreControllerBlue1Port"]; } set { this["ScoreControllerBlue1Port"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ScoreControllerBlue2Port { get { return (int)this["ScoreControllerBlue2Port"]; } set { this["ScoreControllerBlue2Port"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ScoreControllerBlue3Port { get { return (int)this["ScoreControllerBlue3Port"]; } set { this["ScoreControllerBlue3Port"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ScoreControllerRed1Port { get { return (int)this["ScoreControllerRed1Port"]; } set { this["ScoreControllerRed1Port"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ScoreControllerRed2Port { get { return (int)this["ScoreControllerRed2Port"]; } set { this["ScoreControllerRed2Port"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int ScoreControllerRed3Port { get { return (int)this["ScoreControllerRed3Port"]; } set { this["ScoreControllerRed3Port"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int SubscribePort { get { return (int)this["SubscribePort"]; } set { this["SubscribePort"] = value; } }
        [UserScopedSetting, DefaultSettingValue("10001")] public int TeamSignPort { get { return (int)this["TeamSignPort"]; } set { this["TeamSignPort"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool AllowAutoScoreAdjustment { get { return (bool)this["AllowAutoScoreAdjustment"]; } set { this["AllowAutoScoreAdjustment"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool DisableUploadsOnCommitScore { get { return (bool)this["DisableUploadsOnCommitScore"]; } set { this["DisableUploadsOnCommitScore"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool EliminationScheduleIsDynamic { get { return (bool)this["EliminationScheduleIsDynamic"]; } set { this["EliminationScheduleIsDynamic"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool EnableRALVIDORToDSStatusMonitoring { get { return (bool)this["EnableRALVIDORToDSStatusMonitoring"]; } set { this["EnableRALVIDORToDSStatusMonitoring"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool EnableTwitterFeeds { get { return (bool)this["EnableTwitterFeeds"]; } set { this["EnableTwitterFeeds"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool PracticeScheduleIsDynamic { get { return (bool)this["PracticeScheduleIsDynamic"]; } set { this["PracticeScheduleIsDynamic"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool QualificationScheduleIsDynamic { get { return (bool)this["QualificationScheduleIsDynamic"]; } set { this["QualificationScheduleIsDynamic"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool UseTestEventCode { get { return (bool)this["UseTestEventCode"]; } set { this["UseTestEventCode"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string AwardDocTemplatePath { get { return (string)this["AwardDocTemplatePath"]; } set { this["AwardDocTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string AwardExportPath { get { return (string)this["AwardExportPath"]; } set { this["AwardExportPath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string AwardExportRowTemplatePath { get { return (string)this["AwardExportRowTemplatePath"]; } set { this["AwardExportRowTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string AwardOnlineExportPath { get { return (string)this["AwardOnlineExportPath"]; } set { this["AwardOnlineExportPath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string AwardRowTemplatePath { get { return (string)this["AwardRowTemplatePath"]; } set { this["AwardRowTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ElimScheduleDocTemplatePath { get { return (string)this["ElimScheduleDocTemplatePath"]; } set { this["ElimScheduleDocTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ElimScheduleExportPath { get { return (string)this["ElimScheduleExportPath"]; } set { this["ElimScheduleExportPath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ElimScheduleRowTemplatePath { get { return (string)this["ElimScheduleRowTemplatePath"]; } set { this["ElimScheduleRowTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string EndPointKey { get { return (string)this["EndPointKey"]; } set { this["EndPointKey"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string EngServerEndPointKey { get { return (string)this["EngServerEndPointKey"]; } set { this["EngServerEndPointKey"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string FCUIComPort { get { return (string)this["FCUIComPort"]; } set { this["FCUIComPort"] = value; } }
        [UserScopedSetting, DefaultSettingValue("N")] public string FCUIParity { get { return (string)this["FCUIParity"]; } set { this["FCUIParity"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")] public string FCUIStopBits { get { return (string)this["FCUIStopBits"]; } set { this["FCUIStopBits"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string FirstFTPPassword { get { return (string)this["FirstFTPPassword"]; } set { this["FirstFTPPassword"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string FirstFTPURL { get { return (string)this["FirstFTPURL"]; } set { this["FirstFTPURL"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string FirstFTPUser { get { return (string)this["FirstFTPUser"]; } set { this["FirstFTPUser"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string MatchDocTemplatePath { get { return (string)this["MatchDocTemplatePath"]; } set { this["MatchDocTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string MatchExportPath { get { return (string)this["MatchExportPath"]; } set { this["MatchExportPath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string MatchRowElimTemplatePath { get { return (string)this["MatchRowElimTemplatePath"]; } set { this["MatchRowElimTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string MatchRowTemplatePath { get { return (string)this["MatchRowTemplatePath"]; } set { this["MatchRowTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string NetworkSpeed { get { return (string)this["NetworkSpeed"]; } set { this["NetworkSpeed"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string QualScheduleDocTemplatePath { get { return (string)this["QualScheduleDocTemplatePath"]; } set { this["QualScheduleDocTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string QualScheduleExportPath { get { return (string)this["QualScheduleExportPath"]; } set { this["QualScheduleExportPath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string QualScheduleRowTemplatePath { get { return (string)this["QualScheduleRowTemplatePath"]; } set { this["QualScheduleRowTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string RALVIDORServerIP { get { return (string)this["RALVIDORServerIP"]; } set { this["RALVIDORServerIP"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string RankDocTemplatePath { get { return (string)this["RankDocTemplatePath"]; } set { this["RankDocTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string RankExportPath { get { return (string)this["RankExportPath"]; } set { this["RankExportPath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string RankRowTemplatePath { get { return (string)this["RankRowTemplatePath"]; } set { this["RankRowTemplatePath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ScoreControllerBlue1Ip { get { return (string)this["ScoreControllerBlue1Ip"]; } set { this["ScoreControllerBlue1Ip"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ScoreControllerBlue2Ip { get { return (string)this["ScoreControllerBlue2Ip"]; } set { this["ScoreControllerBlue2Ip"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ScoreControllerBlue3Ip { get { return (string)this["ScoreControllerBlue3Ip"]; } set { this["ScoreControllerBlue3Ip"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ScoreControllerRed1Ip { get { return (string)this["ScoreControllerRed1Ip"]; } set { this["ScoreControllerRed1Ip"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ScoreControllerRed2Ip { get { return (string)this["ScoreControllerRed2Ip"]; } set { this["ScoreControllerRed2Ip"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ScoreControllerRed3Ip { get { return (string)this["ScoreControllerRed3Ip"]; } set { this["ScoreControllerRed3Ip"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string TeamSignIP { get { return (string)this["TeamSignIP"]; } set { this["TeamSignIP"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string USBDatabaseBackupDirectory { get { return (string)this["USBDatabaseBackupDirectory"]; } set { this["USBDatabaseBackupDirectory"] = value; } }
    }
}
