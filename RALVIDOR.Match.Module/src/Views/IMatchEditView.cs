/*
 * Edit view contract, bound to an IMatchReviewController like the review view.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IMatchEditView
    {
        IMatchReviewController Controller
        {
            get;
            set;
        }
    }
}
