/*
 * Game-specific match controller linked to an IMatchController through a settable property. It
 * adds reset and view preparation, a details tab header and visibility, and hooks named for match
 * stages from pre-start to posting results. It also provides score validation, ranking
 * recalculation and default detail bytes.
 */
using System.Threading.Tasks;
using System.Windows;
using ViewItems = RALVIDOR.Common.Contract.Interfaces.ViewItems;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IGameGenericMatchController : IGameGenericController
    {
        IMatchController MatchController { get; set; }
        string GameSpecificDetailsTabHeader { get; }
        Visibility GameSpecificDetailsTabVisibility { get; }

        /// <summary>
        /// Write-only: callers can switch editing on or off but cannot read the setting back.
        /// </summary>
        bool ScoreIsEditable { set; }
        bool ScoreEditedBeforeCommit { get; }
        void Reset();
        void PrepareViews();

        string WinnerReasonIfTiedPlayoff(int matchNumberParam);
        void OnAwardsMode();
        bool OKToPreStart();
        void OnPreStart();
        void OnPreStartCancel();
        void OnMatchStart();
        void OnMatchCancel();
        void OnEnterMatchTeleop();
        /// <summary>
        /// Among the stage hooks, only OnMatchOver and OnCommit return a Task, so only these two
        /// can be awaited.
        /// </summary>
        Task OnMatchOver();
        void OnScoreReady();
        void OnRefDone();
        Task OnCommit();
        void OnPostResults();
        void OnMatchTimerWarning1();
        void OnMatchTimerWarning2();
        void OnTimeOutWarning1();
        void RecalculateAllRankings();
        /// <summary>
        /// Returns false or true and passes any error texts out through the array parameter.
        /// </summary>
        bool ScoringIsValid(out string[] errorParams);
        void UpdateMatchScore(ViewItems.IMatchModuleMatchViewItem matchViewParam, string comment);

        /// <summary>
        /// Default configuration and score details are raw byte arrays, the latter produced per
        /// schedule Guid.
        /// </summary>
        byte[] DefaultFieldConfigurationDetails { get; }
        byte[] GetDefaultScoreDetails(System.Guid scheduleIdParam);
    }
}
