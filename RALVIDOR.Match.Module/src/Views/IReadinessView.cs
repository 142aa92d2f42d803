/*
 * Readiness view contract holding a settable IReadinessController, while that controller's View is
 * read-only.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IReadinessView
    {
        IReadinessController Controller
        {
            get;
            set;
        }
    }
}
