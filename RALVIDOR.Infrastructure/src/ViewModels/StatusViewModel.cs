using Prism.Mvvm;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Infrastructure.ViewModels
{
    /// <summary>
    /// The status bar of the Event Manager. The shell controller fills the PLC, referee, arena and
    /// game-specific fields from the hub's PLC status messages; BackupService fills the backup fields.
    /// </summary>
    public class StatusViewModel : BindableBase
    {
        private bool plcHeartBeat;
        private bool refCommOK;
        private SCCStatus plcSCCIOOK;
        private SCCStatus powerPortStatus;
        private SCCStatus shieldGeneratorStatus;
        private SCCStatus controlPanelLinkStatus;
        private string plcSCCStatus;
        private string refsWithNoComm;
        private int? refsWithNoCommCount;
        private string arenaStackOK;
        private string powerPortStatusMessage;
        private string shieldGeneratorStatusMessage;
        private string controlPanelLinkStatusMessage;
        private int backupStatus = 1;
        private string backupStatusMessage = "OK";

        public bool PLCHeartBeat { get => plcHeartBeat; set => SetProperty(ref plcHeartBeat, value); }

        public SCCStatus PLCSCCIOOK { get => plcSCCIOOK; set => SetProperty(ref plcSCCIOOK, value); }

        public string PLCSCCStatus { get => plcSCCStatus; set => SetProperty(ref plcSCCStatus, value); }

        public bool RefCommOK { get => refCommOK; set => SetProperty(ref refCommOK, value); }

        public string RefsWithNoComm { get => refsWithNoComm; set => SetProperty(ref refsWithNoComm, value); }

        /// <summary>
        /// Number of referee panels without communication; null when all are OK.
        /// </summary>
        public int? RefsWithNoCommCount { get => refsWithNoCommCount; set => SetProperty(ref refsWithNoCommCount, value); }

        public string ArenaStackOK { get => arenaStackOK; set => SetProperty(ref arenaStackOK, value); }

        public SCCStatus PowerPortStatus { get => powerPortStatus; set => SetProperty(ref powerPortStatus, value); }

        public string PowerPortStatusMessage { get => powerPortStatusMessage; set => SetProperty(ref powerPortStatusMessage, value); }

        public SCCStatus ShieldGeneratorStatus { get => shieldGeneratorStatus; set => SetProperty(ref shieldGeneratorStatus, value); }

        public string ShieldGeneratorStatusMessage { get => shieldGeneratorStatusMessage; set => SetProperty(ref shieldGeneratorStatusMessage, value); }

        public SCCStatus ControlPanelLinkStatus { get => controlPanelLinkStatus; set => SetProperty(ref controlPanelLinkStatus, value); }

        public string ControlPanelLinkStatusMessage { get => controlPanelLinkStatusMessage; set => SetProperty(ref controlPanelLinkStatusMessage, value); }

        /// <summary>
        /// 0 = backup in progress, 1 = OK, 2 = failed.
        /// </summary>
        public int BackupStatus { get => backupStatus; set => SetProperty(ref backupStatus, value); }

        public string BackupStatusMessage { get => backupStatusMessage; set => SetProperty(ref backupStatusMessage, value); }
    }
}
