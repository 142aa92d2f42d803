/*
 * Autofac module with no registrations of its own; Load only runs the base implementation.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.WindowsServices.Base.GameSpecific
{
    public class BaseGameSpecificModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
        }

    }
}
