/*
 * View contract holding its IMatchDefaultsController in a settable property.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IConfigurationView
    {
        IMatchDefaultsController Controller
        {
            get;
            set;
        }
    }
}
