/*
 * Score view contract whose Controller is typed as MatchController, not IMatchController.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IScoreView
    {
        MatchController Controller
        {
            get;
            set;
        }
    }
}
