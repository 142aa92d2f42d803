/*
 * Carries a match's state, level, number and whether it is in progress, using lower camel case
 * property names.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Contract.ViewModels
{
    public class ManualScoringViewModel
    {
        public MatchStateType matchState { get; set; }
        public TournamentLevel tournamentLevel { get; set; }
        public int matchNumber { get; set; }
        public bool isMatchInProgress { get; set; }
    }
}
