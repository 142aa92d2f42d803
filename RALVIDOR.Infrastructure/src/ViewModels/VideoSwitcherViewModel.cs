using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Mvvm;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Infrastructure.ViewModels
{
    /// <summary>
    /// View model of the VideoSwitcher: the selected option is the VideoSwitchOption setting, whose
    /// change the settings service announces to the audience displays.
    /// </summary>
    public class VideoSwitcherViewModel : BindableBase
    {
        private ISettingsDataService settingsService;

        public VideoSwitcherViewModel(ISettingsWithNotifyDataService settingsServiceParam)
        {
            settingsService = settingsServiceParam;
        }

        public IEnumerable<VideoSwitchOptions> Options
        {
            get { return Enum.GetValues(typeof(VideoSwitchOptions)).Cast<VideoSwitchOptions>(); }
        }

        public VideoSwitchOptions VideoSwitchOption
        {
            get { return settingsService.VideoSwitchOption; }
            set
            {
                settingsService.VideoSwitchOption = value;
                RaisePropertyChanged();
            }
        }
    }
}
