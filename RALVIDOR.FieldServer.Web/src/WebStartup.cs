/*
 * Empty virtual OWIN Configuration hook that derived startup classes can override.
 */
using Owin;

namespace RALVIDOR.FieldServer.Web
{
    public class WebStartup
    {
        public virtual void Configuration(IAppBuilder appParam)
        {
        }
    }
}
