/*
 * Backs a tabbed configuration view and passes tab changes and save requests to the audience
 * controller given to the constructor. Saving goes through a local command that calls the
 * controller's SaveConfiguration. The update-check command is the controller's own instance,
 * exposed for binding. Choosing a tab calls the controller's matching activation method.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Input;

namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AudienceConfigViewModel : BindableBase, IDisposable
    {
        public static bool BooleanTrue = true;
        public static bool BooleanFalse = false;
        private IAudienceController controller = null;
        private int selectedTab;

        public ICommand SaveChangesCommand { get; private set; }
        public ICommand CheckForUpdatesCommand { get; private set; }

        /// <summary>
        /// The controller must be non-null, since reading its CheckForUpdatesCommand here would
        /// otherwise throw.
        /// </summary>
        public AudienceConfigViewModel(IAudienceController audienceControllerParam)
        {
            controller = audienceControllerParam;

            SaveChangesCommand = new DelegateCommand<object>(OnSaveChanges, CanSaveChanges);
            CheckForUpdatesCommand = controller.CheckForUpdatesCommand;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~AudienceConfigViewModel()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {

        }
        public int SelectedTab
        {
            get => selectedTab;
            set
            {
                // The switch runs whatever SetProperty returns, so reselecting the current tab
                // calls the controller again. Indexes outside 0 to 4 are stored but trigger no
                // call.
                SetProperty(ref selectedTab, value);
                switch (value)
                {
                    case 0:
                        controller.onTabActivate_AudienceConfig_Generic();
                        break;
                    case 1:
                        controller.onTabActivate_AudienceConfig_Graphics();
                        break;
                    case 2:
                        controller.onTabActivate_AudienceConfig_Video();
                        break;
                    case 3:
                        controller.onTabActivate_AudienceConfig_Sounds();
                        break;
                    case 4:
                        controller.onTabActivate_AudienceConfig_Shortcuts();
                        break;
                }
            }
        }
        private void OnSaveChanges(object arg)
        {
            controller.SaveConfiguration();
        }
        /// <summary>
        /// Returning true keeps the save command enabled at all times.
        /// </summary>
        private bool CanSaveChanges(object arg)
        {
            return true;
        }
    }
}
