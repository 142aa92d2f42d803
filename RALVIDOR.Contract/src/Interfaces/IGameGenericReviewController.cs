/*
 * Game-specific match review controller linked to an IMatchReviewController. It handles opening,
 * validating, showing, saving and cancelling edits, and sends results to the audience display.
 */
using System.Windows;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IGameGenericReviewController : IGameGenericController
    {
        IMatchReviewController MatchReviewController { get; set; }

        void Reset();

        /// <summary>
        /// When no index is given, opening starts at index 0.
        /// </summary>
        void OnOpenMatchReview(int initialIndex = 0);

        bool ScoringIsValid(out string[] errorParams);

        /// <summary>
        /// Read-only text describing how the scores differ.
        /// </summary>
        string ScoreDifferences { get; }

        void SaveEditMatch();

        void AudienceShowMatchResult(RALVIDOR.Common.Base.Enums.TournamentLevel tournamentlevelParam, int matchNumberParam);

        void ShowEditMatch();

        void CancelEditMatch();

        bool CanEditMatch();
    }
}
