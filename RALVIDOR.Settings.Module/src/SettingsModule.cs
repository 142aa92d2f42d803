/*
 * Prism module class for the settings area; its constructor and Initialize are empty, and its
 * registrations live in SettingsModuleConfiguration.
 */
using Autofac;
using RALVIDOR.Settings.Module.Interfaces;
using RALVIDOR.Settings.Module.ViewModels;
using RALVIDOR.Settings.Module.Views;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;

namespace RALVIDOR.Settings.Module
{
    public class SettingsModule : IModule
    {
        public SettingsModule()
        {
        }

        /// <summary>
        /// Prism calls this when loading the module; with no body, loading adds no views or
        /// regions.
        /// </summary>
        public void Initialize()
        {
        }

    }
}
