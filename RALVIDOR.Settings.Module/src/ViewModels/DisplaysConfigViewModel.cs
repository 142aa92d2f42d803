/*
 * Drives the displays settings tab, which holds the audience display and team sign configuration
 * pages. Changing SelectedTab tells the settings controller which page has become active. Disposal
 * follows the standard pattern, but there are no resources to release.
 */
using RALVIDOR.Contract.Interfaces;
using System;
using System.Linq;
using Microsoft.Extensions.Logging;
using Prism.Mvvm;
using Prism.Regions;
using Autofac;
using RALVIDOR.Settings.Module.Interfaces;

namespace RALVIDOR.Settings.Module.ViewModels
{
    public class DisplaysConfigViewModel : BindableBase, IDisposable
    {
        private ISettingsController controller;
        private IMessageBoxService messageBox;
        private IRegionManager regionManager;
        private int selectedTab;
        private ILogger logger;
        private ILifetimeScope parentScope;

        #region I'm disposable

        /// <summary>Constructor.</summary>
        public DisplaysConfigViewModel(
            ISettingsController controllerParam,
            IMessageBoxService messageBoxParam,
            IRegionManager regionManagerParam,
            ILifetimeScope parentScopeParam,
            ILogger<DisplaysConfigViewModel> loggerParam)
        {
            this.messageBox = messageBoxParam;
            this.controller = controllerParam;
            this.regionManager = regionManagerParam;
            this.logger = loggerParam;
            this.parentScope = parentScopeParam;
        }

        /// <summary>IDisposable implementation.</summary>
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue to prevent finalization code for 
            // this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>Destructor.</summary>
        ~DisplaysConfigViewModel()
        {
            // Dispose(bool) has an empty body, so the finalizer and the explicit Dispose release
            // nothing.
            Dispose(false);
        }

        /// <summary>The bulk of the clean-up code is implemented in Dispose(bool)</summary>
        protected virtual void Dispose(bool disposing)
        {
        }


        #endregion

        public int SelectedTab
        {
            get { return this.selectedTab; }
            set
            {
                this.SetProperty(ref this.selectedTab, value);
                // The controller is notified on every assignment, including one that repeats the
                // current index, because the switch runs whatever SetProperty returns. Index 0
                // means audience displays, 1 means team signs, and any other index notifies
                // nothing.
                switch (value)
                {

                    case 0:
                        controller.onTabActivate_AudienceDisplays();
                        break;
                    case 1:
                        controller.onTabActivate_TeamSignConfig();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Activation does nothing here; switching pages inside the tab goes through SelectedTab.
        /// </summary>
        public void TabActivated()
        {
        }
    }
}
