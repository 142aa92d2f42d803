// Stand-in hosting for the cloud data service (IFMSDataService): the cloud sync program that hosts it is not
// part of this code and the cloud can't be had here. Registering this module opens the stand-in's WCF host
// (endpoint from the <service> entry of the program's config) when the container is built.
using Autofac;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.FMSDataService
{
    public class FMSDataServiceHostInitializer : ServiceHostSingletonInitializerBase<FMSDataServiceStandIn, IFMSDataService>
    {
        public FMSDataServiceHostInitializer(ILifetimeScope lifetimeScope) : base(lifetimeScope)
        {
        }
    }

    public class FMSDataServiceModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FMSDataServiceStandIn>().As<IFMSDataService>().SingleInstance();
            builder.RegisterType<FMSDataServiceHostInitializer>().As<IServiceHostInitializer>().SingleInstance()
                .AutoActivate().OnActivated(e => e.Instance.Initialize());
        }
    }
}
