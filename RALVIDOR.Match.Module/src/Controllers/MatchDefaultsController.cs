/*
 * Lets a configuration view reset the automatic and manual match times to their default settings
 * and persist them. RestoreDefaults only changes the in-memory Settings values, and SaveDefaults
 * writes them out.
 */
using RALVIDOR.Match.Module.Views;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Controllers
{
    public class MatchDefaultsController : IMatchDefaultsController
    {
        private IConfigurationView _view;

        public MatchDefaultsController(IConfigurationView view)
        {
            _view = view;
            _view.Controller = this;
        }

        public void Close()
        {
        }

        public void Initialize()
        {
        }

        public void RestoreDefaults()
        {
            // A restore that is not followed by SaveDefaults is lost when the settings are next
            // reloaded.
            Settings.Default.AutoTime = Settings.Default.AutoTimeDefault;
            Settings.Default.ManualTime = Settings.Default.ManualTimeDefault;
        }

        public bool Validate()
        {
            int autoTime = Settings.Default.AutoTime;

            return true;
        }

        public void SaveDefaults()
        {
            Settings.Default.Save();
        }

        public IConfigurationView View
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }
    }
}
