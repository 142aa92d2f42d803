/*
 * Match play view contract: it holds its IMatchController and has calls to reset, bind commands
 * and bind data.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IMatchPlayView
    {
        IMatchController Controller
        {
            get;
            set;
        }

        void ResetMatch();

        void SetCommandBindings();

        void BindData();
    }
}
