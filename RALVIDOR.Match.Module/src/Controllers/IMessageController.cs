/*
 * Controller contract that sends or clears a message string, with a settable IMessageView.
 */
using RALVIDOR.Match.Module.Views;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IMessageController : IController
    {
        void SendMessage(string message);

        void ClearMessage();

        IMessageView View
        {
            get;
            set;
        } 
    }

}
