/*
 * Holds the header texts and logo image path for binding, and raises change notifications through
 * Prism's SetProperty. The logo setter takes a bare file name and stores it joined to a fixed pack
 * URI folder.
 */
namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    public class RTSHeaderViewModel : Prism.Mvvm.BindableBase
    {
      
        /// <summary>
        /// Pack URI folder inside a separate resource assembly; each logo file name is appended
        /// directly to it.
        /// </summary>
        string gameLogoPath = @"pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/Logos/";
        private string matchDescription;
        private string eventDescription;

        private string gameLogo;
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

        public string RTSGameLogo
        {
            get
            {
                return gameLogo;
            }
            set
            {
                // Setting "a.png" stores the folder URI followed by "a.png". Assigning the
                // getter's value back would prefix the folder a second time, so callers must pass
                // only the file name.
                SetProperty(ref gameLogo, gameLogoPath + value);
            }
        }

        public RTSHeaderViewModel() { }


        public void PrepareToActivate()

        {
           
        }
    }
}
