/*
 * View contract holding its IMessageController and a Message string it can read and set.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IMessageView
    {
        IMessageController Controller
        {
            get;
            set;
        }

        string Message
        {
            get;
            set;
        }

    }
}
