/*
 * Holds the match and event texts, a logo image path and a time string for binding. Each setter
 * goes through SetProperty, inherited by way of RTSContainerViewModel, so bound views are notified
 * when a value changes. The logo setter builds a pack URI from a bare file name, as the header
 * view model does.
 */
namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    public class RTSWebStreamViewModel : RTSContainerViewModel
    {
        string gameLogoPath = @"pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/Logos/";
        private string matchDescription;

        private string eventDescription;

        private string gameLogo;
        private string _timestring;
        public string MatchDescription
        {
            get
            {
                return matchDescription;
            }
            set
            {
                SetProperty(ref matchDescription, value);
            }
        }

        public string EventDescription
        {
            get
            {
                return eventDescription;
            }
            set
            {
                SetProperty(ref eventDescription, value);
            }
        }

        public string GameLogo
        {
            get
            {
                return gameLogo;
            }
            set
            {
                // The change check compares the already combined path, so a notification is raised
                // only when the resulting URI differs.
                SetProperty(ref gameLogo, gameLogoPath + value);
            }
        }

        public string TimeString
        {
            get
            {
                return _timestring;
            }
            set
            {
                // Stored as given, with no formatting or parsing of the time.
                SetProperty(ref _timestring, value);
            }
        }

        public RTSWebStreamViewModel() { }
    }
}
