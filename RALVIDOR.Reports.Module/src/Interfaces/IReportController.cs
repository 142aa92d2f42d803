/*
 * Declares the report operations the menu controller calls. Methods taking a TournamentLevel serve
 * the Practice, Qualification and Playoff variants of one report, and the Boolean parameters pick
 * a variant instead of adding another method.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Reports.Module.Interfaces
{
    public interface IReportController : IController
    {
        void ShowScheduleReport(TournamentLevel tourneyLevel);
        void ShowBracketReport();
        void ShowScheduleByTeamReport();
        void ShowBypassReport(TournamentLevel tourneyLevel);
        void ShowCardsReport(TournamentLevel tourneyLevel);
        void ShowCycleTimeReport(TournamentLevel tourneyLevel);
        void ShowAnnouncerReport(TournamentLevel tourneyLevel);
        void ShowMatchResults(TournamentLevel tourneyLevel);
        void ShowRankingReport();
        void ShowPlayoffRankingReport();
        void ShowDistrictRankingsForEventReport();
        /// <summary>
        /// True leaves the keys out. The menu asks for elevated access only before calling this
        /// with false.
        /// </summary>
        void ShowTeamWPAList(bool hideKeys);
        void ShowConnectionTestSignReport();
        void ShowBackupRobotList();
        void ShowHrTracking();
        void ShowAwardEligibilityReport();
        void ShowAwardReport();
        void ShowAwardScriptReport(AwardDayType day);
        void ShowCouponReport();
        void ShowLineupCardReport();
        void ShowWildcards();
        /// <summary>
        /// True limits the list to the active event, and false does not.
        /// </summary>
        void ShowTeamList(bool activeEventOnly);
        void ShowEventList();
        
    }
}
