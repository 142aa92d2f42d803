/*
 * Builds the Autofac container for the audience display and drives Prism's startup sequence. It
 * registers logging, the shell controller and view model, the hub client and two module
 * configurations, and attaches NLog once the container exists. The hub client's activation handler
 * contacts the server, applies timeouts from settings and ends the process if contact fails or no
 * event is active. CreateShell stores the resolved controller in a field that InitializeModules
 * uses, so CreateShell must run before InitializeModules. Dispose releases the container.
 */
#region

using System;
using System.Configuration;
using System.Windows;
using Autofac;
using RALVIDOR.Audience.Module;
using RALVIDOR.Audience.Module.GameSpecific;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Infrastructure.Services;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;
using Prism;
using Prism.Autofac;
using Prism.Mvvm;

#endregion

namespace RALVIDOR.Audience.Shell;

public class AudienceBootstrapper : AutofacBootstrapper, IDisposable
{
    #region Private Members

    /// <summary>
    /// Null until CreateShell assigns it; InitializeModules dereferences it.
    /// </summary>
    private IAudienceShellController controller;

    #endregion

    #region Overrides of AutofacBootstrapper

    protected override void ConfigureContainerBuilder(ContainerBuilder builder)
    {
        base.ConfigureContainerBuilder(builder);

        builder.RegisterType<LoggerFactory>().As<ILoggerFactory>().SingleInstance();
        builder.RegisterGeneric(typeof(Logger<>)).As(typeof(ILogger<>)).SingleInstance();

        builder.RegisterType<AudienceShellController>().As<IAudienceShellController>().SingleInstance();
        builder.RegisterType<AudienceShellViewModel>();

        // Read while the builder is configured, outside the activation handler's try block, so a
        // missing or malformed SignalREndpoint setting throws here and is not turned into the
        // message box below.
        var signalREndpoint = new Uri(ConfigurationManager.AppSettings["SignalREndpoint"]);
        // Because the client is a single instance, the activation handler runs once, when the
        // client is first resolved.
        builder.RegisterType<InfrastructureHubClient>().As<IInfrastructureHubClient>()
               .WithParameter("clientUriParam", signalREndpoint)
               .SingleInstance()
               .OnActivating(args =>
               {
                   try
                   {
                       // Takes the first control named statusText on the splash screen; if no such
                       // control exists, indexing the empty result throws and the catch below
                       // reports it as a communication failure.
                       var sc = (System.Windows.Forms.Label)((App)Application.Current).splashScreen.Controls.Find("statusText", false)[0];
                       sc.Text = "Contacting RALVIDOR...";

                       var settingsDataService = args.Context.Resolve<ISettingsDataService>();
                       // Both timeouts are copied from settings before Initialize so that the
                       // connection uses them.
                       args.Instance.ServerTimeout = settingsDataService.SignalRServerTimeout;
                       args.Instance.HandshakeTimeout = settingsDataService.SignalRClientHandshakeTimeout;
                       args.Instance.Initialize();

                       sc.Text = "Looking for Active Event...";
                       var baseDataService = args.Context.Resolve<ISystemBaseDataService>();
                       // With no active event the user is told and the process exits with code 0.
                       if (baseDataService.CurrentlyActiveEvent == false)
                       {
                           System.Windows.Forms.MessageBox.Show(
                               "Audience Display has determined there is no event selected in RALVIDOR, and cannot continue. "
                               + "Please ensure that an event has been selected prior to launching the Audience Display application. "
                               + "Contact RALVIDOR support after checking network connections/settings if you're unable to resolve this issue.",
                               "No Event Selected", System.Windows.Forms.MessageBoxButtons.OK);
                           Environment.Exit(0);
                       }
                   }
                   catch (Exception)
                   {
                       System.Windows.Forms.MessageBox.Show(
                           "Audience Display is unable to communicate with RALVIDOR. "
                           + "Please ensure RALVIDOR is running prior to launching the Audience Display application. "
                           + "Contact RALVIDOR support after checking network connections/settings if you're unable to resolve this issue.",
                           "Unable to communicate with RALVIDOR", System.Windows.Forms.MessageBoxButtons.OK);
                       // Every exception in the handler reaches this point, including failures to
                       // resolve the data services or to find the splash label, and each one ends
                       // the process with exit code 0.
                       Environment.Exit(0);
                   }
               });

        builder.RegisterModule<AudienceModuleConfiguration>();
        builder.RegisterModule<GameSpecificModuleConfiguration>();
    }

    protected override void ConfigureServiceLocator()
    {
        base.ConfigureServiceLocator();

        // View models are created by Autofac, so their constructor dependencies are injected.
        ViewModelLocationProvider.SetDefaultViewModelFactory(vmtype => Container.Resolve(vmtype));
    }

    protected override IContainer CreateContainer(ContainerBuilder builderParam)
    {
        var containerTemp = base.CreateContainer(builderParam);

        using (var scope = containerTemp.BeginLifetimeScope())
        {
            // The logger factory is a single instance, so the one resolved in this short-lived
            // scope is the same factory that every ILogger<T> uses, and NLog applies everywhere.
            scope.Resolve<ILoggerFactory>().AddNLog();
        }

        return containerTemp;
    }

    protected override void ConfigureModuleCatalog()
    {
        base.ConfigureModuleCatalog();

        var moduleCatalog = ModuleCatalog;

        var audienceModuleCatalog = typeof(AudienceModule);
        // Each module is registered by its type name and assembly-qualified name, and Prism loads
        // it by that name.
        moduleCatalog.AddModule(new Prism.Modularity.ModuleInfo(audienceModuleCatalog.Name, audienceModuleCatalog.AssemblyQualifiedName));

        var gameModuleCatalog = typeof(GameSpecificModule);
        moduleCatalog.AddModule(new Prism.Modularity.ModuleInfo(gameModuleCatalog.Name, gameModuleCatalog.AssemblyQualifiedName));
    }

    protected override DependencyObject CreateShell()
    {
        controller = Container.Resolve<IAudienceShellController>();
        return new AudienceShell();
    }

    protected override void InitializeShell()
    {
        base.InitializeShell();
        // AudienceShell is a Window, so the cast holds for the shell made in CreateShell.
        Application.Current.MainWindow = (Window)Shell;
        Application.Current.MainWindow.Show();
    }

    protected override void InitializeModules()
    {
        // The controller is initialized and told that the view has loaded before Prism initializes
        // the modules.
        controller.Initialize();
        controller.AudienceShellViewLoaded();
        base.InitializeModules();
    }

    #endregion

    #region IDisposable Support

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~AudienceBootstrapper()
    {
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Only an explicit Dispose call disposes the container; the finalizer path passes false
        // and does nothing.
        if (disposing)
        {
            if (Container != null)
            {
                Container.Dispose();
            }
        }
    }

    #endregion
}
