/*
 * Supplies only type arguments and the Autofac lifetime scope; all hosting behaviour comes from
 * the base class, pairing DriverStationService with IDriverStationService.
 */
using Autofac;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.WindowsServices.Base.DriverStation
{
    public class DriverStationServiceHostInitializer : ServiceHostSingletonInitializerBase<DriverStationService, IDriverStationService>
	{
        public DriverStationServiceHostInitializer(ILifetimeScope lifetimeScope) : base(lifetimeScope)
        {
        }
    }

}
