/*
 * Controller contract for the configuration view: it restores, validates and saves match defaults,
 * and Validate returns a bool.
 */
using RALVIDOR.Match.Module.Views;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IMatchDefaultsController : IController
    {
        IConfigurationView View
        {
            get;
            set;
        }

        void RestoreDefaults();

        bool Validate();

        void SaveDefaults();
    }

}
