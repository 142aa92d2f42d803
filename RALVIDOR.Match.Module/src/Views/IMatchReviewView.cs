/*
 * Review view contract holding its IMatchReviewController and a BindData call.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IMatchReviewView
    {
        IMatchReviewController Controller
        {
            get;
            set;
        }

        void BindData();
    }

}
