/*
 * Builds the Autofac container used at install time: two service name providers, plus two
 * installers tagged with IInstallOrder metadata, the process installer with order 1 and the
 * service installer with order 2.
 */
using Autofac;
using Autofac.Integration.Mef;
using System.Configuration.Install;

namespace RALVIDOR.WindowsServices.SignalR
{
    internal class InstallBootstrapper
    {
        /// <summary>
        /// Builds the AutoFac container.
        /// </summary>
        /// <returns>An AutoFac container filled with registered types.</returns>
        public IContainer Build()
        {
            ContainerBuilder builder = new ContainerBuilder();

            // Lets the container hand out Lazy<Installer, IInstallOrder>, which ProjectInstaller
            // sorts by Order.
            builder.RegisterMetadataRegistrationSources();

            builder.RegisterType<Contract.SignalRHostServiceNameProvider>().As<Contract.Interfaces.ISignalRHostServiceNameProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Contract.FRCSQLExpressHostServiceNameProvider>().As<Contract.Interfaces.IFRCSQLExpressHostServiceNameProvider>().InstancePerLifetimeScope();

            builder.RegisterType<HostServiceProcessInstaller>().As<Installer>().WithMetadata<IInstallOrder>(c => c.For(order => order.Order, 1)).InstancePerLifetimeScope();
            builder.RegisterType<SignalRHostServiceInstaller>().As<Installer>().WithMetadata<IInstallOrder>(c => c.For(order => order.Order, 2)).InstancePerLifetimeScope();

            return builder.Build();
        }
    }
}
