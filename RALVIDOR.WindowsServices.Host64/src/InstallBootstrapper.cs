/*
 * Builds the Autofac container used at install time: the three service name providers, plus two
 * installers registered as Installer, each with an install order in its metadata.
 */
using System.Configuration.Install;
using Autofac;
using Autofac.Integration.Mef;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.WindowsServices.Host64
{
    class InstallBootstrapper
    {
        public IContainer Build()
        {
            var builder = new ContainerBuilder();
            // Lets the container resolve Lazy<Installer, IInstallOrder> by building an
            // IInstallOrder from each registration's metadata.
            builder.RegisterMetadataRegistrationSources();

            //provider
            builder.RegisterType<BaseHostServiceNameProvider>().As<IBaseHostServiceNameProvider>().InstancePerLifetimeScope();
            builder.RegisterType<SignalRHostServiceNameProvider>().As<ISignalRHostServiceNameProvider>().InstancePerLifetimeScope();
            builder.RegisterType<FRCSQLExpressHostServiceNameProvider>().As<IFRCSQLExpressHostServiceNameProvider>().InstancePerLifetimeScope();

            //registrations...
            builder.RegisterType<HostServiceProcessInstaller>().As<Installer>().WithMetadata<IInstallOrder>(c => c.For(order => order.Order, 1)).InstancePerLifetimeScope();
            builder.RegisterType<BaseHostServiceInstaller>().As<Installer>().WithMetadata<IInstallOrder>(c => c.For(order => order.Order, 4)).InstancePerLifetimeScope();

            return builder.Build();
        }
    }

    public interface IInstallOrder
    {
        int Order { get; }
    }
}
