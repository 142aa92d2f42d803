// Stand-in hosting for the field devices' WCF services, the arena PLC (IMatchPLCService) and the team number
// signs (ITeamSignService): nothing in this code hosts them and the devices can't be had here. Registering this
// module opens both stand-ins' WCF hosts (endpoints from the <service> entries of the program's config) when the
// container is built.
using Autofac;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.FieldDevices
{
    public class MatchPLCServiceHostInitializer : ServiceHostSingletonInitializerBase<MatchPLCServiceStandIn, IMatchPLCService>
    {
        public MatchPLCServiceHostInitializer(ILifetimeScope lifetimeScope) : base(lifetimeScope)
        {
        }
    }

    public class TeamSignServiceHostInitializer : ServiceHostSingletonInitializerBase<TeamSignServiceStandIn, ITeamSignService>
    {
        public TeamSignServiceHostInitializer(ILifetimeScope lifetimeScope) : base(lifetimeScope)
        {
        }
    }

    public class FieldDevicesModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<MatchPLCServiceStandIn>().As<IMatchPLCService>().SingleInstance();
            builder.RegisterType<MatchPLCServiceHostInitializer>().As<IServiceHostInitializer>().SingleInstance()
                .AutoActivate().OnActivated(e => e.Instance.Initialize());
            builder.RegisterType<TeamSignServiceStandIn>().As<ITeamSignService>().SingleInstance();
            builder.RegisterType<TeamSignServiceHostInitializer>().As<IServiceHostInitializer>().SingleInstance()
                .AutoActivate().OnActivated(e => e.Instance.Initialize());
        }
    }
}
