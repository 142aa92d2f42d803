/*
 * Binds MatchTimerService to IMatchTimerService for the generic singleton host initializer base,
 * handing that base the lifetime scope it is given.
 */
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;
using Autofac;

namespace RALVIDOR.WindowsServices.Base.MatchTimer
{
    public class MatchTimerServiceHostInitializer : ServiceHostSingletonInitializerBase<MatchTimerService, IMatchTimerService>
    {
        public MatchTimerServiceHostInitializer(ILifetimeScope lifetimeScope) : base(lifetimeScope)
        {

        }
    }
}
