using Autofac;
using Prism.Modularity;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using RALVIDOR.EventWizard.Module.Controllers;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.EventWizard.Module.Services;
using RALVIDOR.EventWizard.Module.Views;

namespace RALVIDOR.EventWizard.Module
{
    /// <summary>
    /// Prism module entry point. Its services are registered through EventWizardModuleConfiguration,
    /// not in Initialize.
    /// </summary>
    public class EventWizardModule : IModule
    {
        public void Initialize()
        {
        }
    }

    /// <summary>
    /// Autofac registrations for the event wizard. The controllers are single instances, so every
    /// step view model shares one wizard state.
    /// </summary>
    public class EventWizardModuleConfiguration : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<EventWizardModule>();

            builder.RegisterType<EventWizardController>().As<IEventWizardController>().SingleInstance();
            builder.RegisterType<EventWizardStepController>().As<IEventWizardStepController>().SingleInstance();
            builder.RegisterType<EventWizardGameGenericController>().As<IEventWizardGameGenericController>().SingleInstance();
            builder.RegisterType<MatchMakerService>().As<IMatchMakerService>().SingleInstance();

            // The shell registers the system service only keyed by field type; the wizard works on
            // this machine's own database.
            builder.RegisterType<SystemBaseLocalDataService>().As<ISystemBaseDataService>();
            builder.RegisterType<EventWizardDataService>().As<IEventWizardDataService>();
            builder.RegisterType<EventWizardRepository>().As<IEventWizardRepository>();
            builder.RegisterType<AwardEligibilityService>().As<Common.Contract.Interfaces.IAwardEligibilityService>().SingleInstance();

            // Every type in this assembly whose name ends in "ViewModel" is registered as itself,
            // so each view resolved gets a fresh view model.
            builder.RegisterAssemblyTypes(System.Reflection.Assembly.GetExecutingAssembly()).Where(t => t.Name.EndsWith("ViewModel"));

            builder.RegisterType<WizardNavigation>();
            builder.RegisterType<DataDownload>();
            builder.RegisterType<EventSelection>();
            builder.RegisterType<EventEditDo>();
            builder.RegisterType<TeamSelection>();
            builder.RegisterType<TeamEditDo>();
            builder.RegisterType<Schedule>();
            builder.RegisterType<MatchMaker>();
            builder.RegisterType<ScheduleActivate>();
            builder.RegisterType<AwardAssignment>();
            builder.RegisterType<AwardAssignmentDo>();
            builder.RegisterType<AllianceSelection>();
            builder.RegisterType<Wildcards>();
            builder.RegisterType<EventUpload>();
        }
    }
}
