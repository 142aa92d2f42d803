// Stand-in for Prism.Autofac.AutofacBootstrapper (Prism.Autofac.Wpf): builds the Autofac container, the shell
// and the module catalogue, then initialises the modules, in Prism's order (see Run).
using System;
using System.Windows;
using Autofac;
using Prism.Modularity;
using Prism.Regions;

namespace Prism.Autofac
{
    public abstract class AutofacBootstrapper
    {
        protected IContainer Container { get; private set; }
        protected DependencyObject Shell { get; set; }
        protected IModuleCatalog ModuleCatalog { get; set; }

        public void Run()
        {
            ModuleCatalog = new ModuleCatalog();
            ConfigureModuleCatalog();
            ContainerBuilder builder = new ContainerBuilder();
            ConfigureContainerBuilder(builder);
            Container = CreateContainer(builder);
            ConfigureServiceLocator();
            Shell = CreateShell();
            if (Shell != null)
            {
                RegionManager.SetRegionManager(Shell, Container.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell();
            }
            InitializeModules();
        }

        protected virtual void ConfigureModuleCatalog() { }

        /// <summary>Registers the catalogue and the region manager (single instances).</summary>
        protected virtual void ConfigureContainerBuilder(ContainerBuilder builder)
        {
            builder.RegisterInstance(ModuleCatalog).As<IModuleCatalog>();
            builder.RegisterType<RegionManager>().As<IRegionManager>().SingleInstance();
        }

        protected virtual IContainer CreateContainer(ContainerBuilder containerBuilder) => containerBuilder.Build();

        /// <summary>Views registered with a region by type are built by the container.</summary>
        protected virtual void ConfigureServiceLocator() => RegionManager.ViewFactory = type => Container.Resolve(type);

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell() { }

        /// <summary>Resolves each catalogued module type from the container and calls its Initialize, in catalogue order.</summary>
        protected virtual void InitializeModules()
        {
            foreach (ModuleInfo moduleInfo in ModuleCatalog.Modules)
            {
                try
                {
                    Type moduleType = Type.GetType(moduleInfo.ModuleType, true);
                    ((IModule)Container.Resolve(moduleType)).Initialize();
                }
                catch (Exception ex)
                {
                    throw new ModuleInitializeException("An exception occurred while initializing module '" + moduleInfo.ModuleName + "': " + ex.Message, ex);
                }
            }
        }
    }
}
