/*
 * Holds the general audience settings, the display language and the screen display, as bindable
 * properties for a settings view. Each change raised through SetProperty reaches the controller's
 * AudienceConfig_GeneralViewModel_PropertyChanged handler, which the constructor subscribes, so
 * the controller sees every edit. The update-check command comes from the controller and is not
 * built here. The language choices and the version text are computed again on each read.
 */
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Extensions;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using LibVLCSharp.Shared;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows.Input;

namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AudienceConfig_GeneralViewModel : BindableBase
    {
        private IAudienceController controller;
        private ILogger logger;

        public ICommand CheckForUpdatesCommand { get; private set; }

        public AudienceConfig_GeneralViewModel(IAudienceController controllerParam, ILogger<AudienceConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.logger = loggerParam;

            // Exposes the controller's own command instance, so its can-execute state and handler
            // stay with the controller.
            CheckForUpdatesCommand = controller.CheckForUpdatesCommand;

            //Subscribe to changes in parent and forward them onto the controller for recalcs
            this.PropertyChanged += controller.AudienceConfig_GeneralViewModel_PropertyChanged;

        }

        private System.Globalization.CultureInfo _languageSelector;

        public System.Globalization.CultureInfo LanguageSelector
        {
            get { return _languageSelector; }
            set { SetProperty(ref _languageSelector, value); }
        }

        public Dictionary<System.Globalization.CultureInfo, string> PossibleLanguageSelectorChoices
        {
            get
            {
                // Rebuilt on every read and keyed by culture; if two languages map to the same
                // culture, ToDictionary throws ArgumentException.
                return Contract.Globalization.GetAvailableLanguages().ToDictionary(
                                        x => RALVIDOR.Contract.Globalization.GetCultureFromLanguage(x),
                                        x => x);
            }
        }

        private ScreenDisplays _screenDisplay;

        public ScreenDisplays ScreenDisplay
        {
            get { return _screenDisplay; }
            set { SetProperty(ref _screenDisplay, value); }
        }

        public string VersionNumber
        {
            get
            {
                // Reads the file version of the executing assembly on every get; a null
                // FileVersion yields just the prefix.
                return "Version: " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            }
        }
    }
}
