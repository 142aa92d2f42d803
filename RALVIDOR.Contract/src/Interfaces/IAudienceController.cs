/*
 * Contract for the audience display's configuration controller. It adds settings saving, a sound
 * service slot, an update-check command and per-tab activation hooks to the Initialize and Close
 * pair from IController, and whoever holds an implementation must dispose it.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IAudienceController : IController, IDisposable
    {
        void SaveConfiguration();
        ISoundService SoundService { get; set; }
        ICommand CheckForUpdatesCommand { get; }

        void onTabActivate_AudienceConfig_Generic();
        void onTabActivate_AudienceConfig_Graphics();
        void onTabActivate_AudienceConfig_Video();
        void onTabActivate_AudienceConfig_Sounds();
        void onTabActivate_AudienceConfig_Shortcuts();
        /// <summary>
        /// The four handlers share the PropertyChangedEventHandler signature, so each can be
        /// subscribed directly to a view model's PropertyChanged event.
        /// </summary>
        void AudienceConfig_GeneralViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e);
        void AudienceConfig_GraphicsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e);
        void AudienceConfig_VideoViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e);
        void AudienceConfig_NDIViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e);
    }
}
