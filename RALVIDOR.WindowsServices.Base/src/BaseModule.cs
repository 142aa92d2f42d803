/*
 * Autofac module whose Load adds no registrations beyond those of the base class.
 */
using Autofac;

namespace RALVIDOR.WindowsServices.Base
{
    public class BaseModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
        }
    }
}
