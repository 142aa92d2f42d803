using System;
using System.Configuration;
using Autofac;
using RALVIDOR.Audience.Module.Controllers;
using RALVIDOR.Audience.Module.GameSpecific;
using RALVIDOR.Audience.Module.GameSpecific.Controllers;
using RALVIDOR.Audience.Module.Services;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataService;

namespace RALVIDOR.Audience.Module
{
    /// <summary>
    /// Autofac module of the audience display: the settings, system-base and audience data services
    /// talk to the RestAPIEndpoint web server; sound, OBS, the audience controller and the
    /// game-specific audience controller are single instances; views are built per screen.
    /// </summary>
    public class AudienceModuleConfiguration : Autofac.Module
    {
        /// <summary>
        /// A missing RestAPIEndpoint setting makes the Uri constructor throw here, during container build.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<AudienceModule>();

            var restApiEndpoint = new TypedParameter(typeof(Uri), new Uri(ConfigurationManager.AppSettings["RestAPIEndpoint"]));
            builder.RegisterType<SettingsRemoteDataService>().As<ISettingsDataService>().WithParameter(restApiEndpoint).SingleInstance();
            builder.RegisterType<SystemBaseRemoteDataService>().As<ISystemBaseDataService>().WithParameter(restApiEndpoint).SingleInstance();
            builder.RegisterType<AudienceRemoteDataService>().As<IAudienceDataService>().WithParameter(restApiEndpoint).SingleInstance();

            builder.RegisterType<SoundService>().As<ISoundService>().SingleInstance();
            builder.RegisterType<OBSService>().As<IAudienceOBSService>().SingleInstance();
            builder.RegisterType<GameSpecificAudienceController>().As<IGameSpecificAudienceController>().As<IGameGenericAudienceController>().SingleInstance();
            builder.RegisterType<AudienceController>().As<IAudienceController>().SingleInstance();

            builder.RegisterAssemblyTypes(ThisAssembly).Where(t => t.Namespace == typeof(Views.TimerBar).Namespace && typeof(System.Windows.FrameworkElement).IsAssignableFrom(t));
        }
    }
}
