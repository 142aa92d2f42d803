/*
 * Prism module hook for this assembly, with an Initialize step that does nothing.
 */
using Prism.Modularity;

namespace RALVIDOR.Audience.Module.GameSpecific
{
    public class GameSpecificModule : IModule
    {
        public void Initialize()
        {
            // Nothing Implemented
        }
    }
}
