/*
 * Builds the Autofac container used only at install time. It registers three service-name
 * providers and two installers exposed as Installer, each tagged with an IInstallOrder Order
 * value: the process installer gets 1 and the service installer gets 2. ProjectInstaller resolves
 * these installers and sorts them by that value.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Integration.Mef;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using System.Configuration.Install;
using System.Linq;

namespace RALVIDOR.FieldServer.Web
{
    class InstallBootstrapper
    {
        public IContainer Build()
        {
            var builder = new ContainerBuilder();

            // Lets Autofac resolve Lazy<Installer, IInstallOrder> with the interface-typed
            // metadata set through WithMetadata below. ProjectInstaller depends on this to read
            // Order.
            builder.RegisterMetadataRegistrationSources();
            builder.RegisterType<FieldServerWebHostServiceNameProvider>().As<IFieldServerWebHostServiceNameProvider>().InstancePerLifetimeScope();
            builder.RegisterType<SignalRHostServiceNameProvider>().As<ISignalRHostServiceNameProvider>().InstancePerLifetimeScope();
            builder.RegisterType<FRCSQLExpressHostServiceNameProvider>().As<IFRCSQLExpressHostServiceNameProvider>().InstancePerLifetimeScope();
            builder.RegisterType<HostServiceProcessInstaller>().As<Installer>().WithMetadata<IInstallOrder>(c => c.For(order => order.Order, 1)).InstancePerLifetimeScope();
            builder.RegisterType<FieldServerWebHostServiceInstaller>().As<Installer>().WithMetadata<IInstallOrder>(c => c.For(order => order.Order, 2)).InstancePerLifetimeScope();
            return builder.Build();
        }
    }
}
