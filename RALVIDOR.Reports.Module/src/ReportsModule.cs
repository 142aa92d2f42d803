/*
 * Registers the reports module, its view models, views, controllers, data services and
 * repositories with Autofac, mapping each implementation to the interface its consumers request;
 * the module's own Initialize does nothing, so all wiring happens here.
 */
namespace RALVIDOR.Reports.Module;

using RALVIDOR.Reports.Module.Controllers;
using RALVIDOR.Reports.Module.ViewModels;
using RALVIDOR.Reports.Module.Views;
using Autofac;
using Prism.Modularity;
using RALVIDOR.Reports.Module.Interfaces;

public class ReportsModule: IModule
{
    public void Initialize()
    {
    }

}

public class ReportsModuleConfiguration: Autofac.Module
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        builder.RegisterType<ReportsModule>();
        // Registered without a lifetime, so Autofac builds a new view model or view each time one
        // is resolved.
        builder.RegisterType<ReportMenuViewModel>();
        builder.RegisterType<ReportViewViewModel>();

        // Single-instance registrations give every consumer in the container the same shared
        // object, so state held by these services and controllers is common to all views.
        builder.RegisterType<Infrastructure.Services.MessageBoxService>().As<Contract.Interfaces.IMessageBoxService>().SingleInstance();
        // Unlike its neighbours, this data service gets a fresh instance per resolve.
        builder.RegisterType<DataService.SystemBaseLocalDataService>().As<Contract.Interfaces.ISystemBaseDataService>();
        builder.RegisterType<DataService.ReportsDataService>().As<Contract.Interfaces.IReportsDataService>().SingleInstance();
        builder.RegisterType<DataRepository.ReportsRepository>().As<Contract.Interfaces.IReportsRepository>().SingleInstance();
        builder.RegisterType<Common.Infrastructure.Services.AwardEligibilityService>().As<Common.Contract.Interfaces.IAwardEligibilityService>().SingleInstance();
        builder.RegisterType<DataRepository.SettingsRepository>().As<Contract.Interfaces.ISettingsRepository>().SingleInstance();

        builder.RegisterType<ReportController>().As<IReportController>().SingleInstance();
        builder.RegisterType<ReportMenuController>().As<IReportMenuController>().SingleInstance();

        builder.RegisterType<ReportView>();
        builder.RegisterType<ReportMenu>();
    }

}
