/*
 * Controller contract for an IFCUIView: it holds a settable view and handles a button given as an
 * int.
 */
using RALVIDOR.Contract;
using RALVIDOR.Match.Module.Views;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IFCUIController : IController
    {
        IFCUIView View
        {
            get;
            set;
        }

        void ButtonAction(int button);
    }
}
