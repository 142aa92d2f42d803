/*
 * Autofac module that registers the settings module's types: the Prism module, a shared
 * controller, repository and data services, plus this assembly's view models and user controls,
 * found by name.
 */
using Autofac;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Settings.Module.Interfaces;
using System.Linq;
using System.Reflection;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using Prism.Modularity;
using RALVIDOR.Settings.Module.Controllers;

namespace RALVIDOR.Settings.Module
{
    public class SettingsModuleConfiguration : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<SettingsModule>();


            // SingleInstance gives every resolver the same controller for the container's
            // lifetime.
            builder.RegisterType<SettingsController>().As<ISettingsController>().SingleInstance();

            // These three have no lifetime set, so Autofac's default applies and each resolve
            // builds a new instance.
            builder.RegisterType<SettingsRepository>().As<ISettingsRepository>();
            builder.RegisterType<SettingsLocalDataService>().As<ISettingsDataService>();
            builder.RegisterType<SettingsWithNotifyLocalDataService>().As<ISettingsWithNotifyDataService>();

            // Any type whose name ends in ViewModel is registered as itself, one per lifetime
            // scope.
            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly()).Where(t => t.Name.EndsWith("ViewModel")).InstancePerLifetimeScope();
            // Matches types whose direct base type is named UserControl, such as the views here.
            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly()).Where(t => t.BaseType.Name.Equals("UserControl")).InstancePerLifetimeScope();

        }
    }
}
