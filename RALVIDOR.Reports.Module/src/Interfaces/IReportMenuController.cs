/*
 * Contract for the report menu: OnOpenReportMenu shows the menu and prepares what its commands
 * need, and each read-only ICommand starts one report. Callers must open the menu before executing
 * a command, because the implementing controller's handlers resolve their report controller from
 * the scope created there.
 */
using RALVIDOR.Contract.Interfaces;
using System.Windows.Input;

namespace RALVIDOR.Reports.Module.Interfaces
{
    public interface IReportMenuController : IController
    {
        /// <summary>
        /// Must run before any command executes. It can be called again while open and then reuses
        /// the existing menu view.
        /// </summary>
        void OnOpenReportMenu();

        ICommand ShowEventList { get; }
        ICommand ShowAwardEligibility { get; }
        ICommand ShowTeamList { get; }
        ICommand ShowTeamListActiveEvent { get; }
        ICommand ShowSchedulePractice { get; }
        ICommand ShowScheduleQualification { get; }
        ICommand ShowSchedulePlayoff { get; }
        ICommand ShowBracket { get; }
        ICommand ShowScheduleByTeam { get; }
        ICommand ShowAnnouncerQualification { get; }
        ICommand ShowAnnouncerPlayoff { get; }
        ICommand ShowBypassReportPractice { get; }
        ICommand ShowBypassReportQualification { get; }
        ICommand ShowBypassReportPlayoff { get; }
        ICommand ShowCardsReportQualification { get; }
        ICommand ShowCardsReportPlayoff { get; }
        ICommand ShowBackupRobotsReport { get; }
        /// <summary>
        /// In the implementation this command first requires the FTARestricted prompt to pass. The
        /// NoKeys variant below asks for no prompt.
        /// </summary>
        ICommand ShowTeamWPAList { get; }
        ICommand ShowTeamWPAListNoKeys { get; }
        ICommand ShowMatchResultsQualification { get; }
        ICommand ShowMatchResultsPlayoff { get; }
        ICommand ShowCoupons { get; }
        ICommand ShowRanking { get; }
        ICommand ShowRankingPlayoffs { get; }
        ICommand ShowDistrictRankingsForEvent { get; }
        ICommand ShowAwardList { get; }
        /// <summary>
        /// Day one and day two scripts use separate commands, each mapped to one AwardDayType
        /// value.
        /// </summary>
        ICommand ShowAwardScriptDay1 { get; }
        ICommand ShowAwardScriptDay2 { get; }
        ICommand ShowWildcards { get; }
        ICommand ShowCycleTimeReportPractice { get; }
        ICommand ShowCycleTimeReportQualification { get; }
        ICommand ShowCycleTimeReportPlayoff { get; }
        ICommand ShowLineupCards { get; }
        ICommand ShowConnectionTestSigns { get; }
        ICommand ShowHeadRefTracking { get; }

    }
}
