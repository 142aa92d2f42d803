/*
 * View contract holding its IFCUIController and refreshing from an FCUIScreen passed to
 * RefreshFCUIData.
 */
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Match.Module.Data;

namespace RALVIDOR.Match.Module.Views
{
    public interface IFCUIView
    {
        IFCUIController Controller
        {
            get;
            set;
        }

        void RefreshFCUIData(FCUIScreen data);
    }
}
