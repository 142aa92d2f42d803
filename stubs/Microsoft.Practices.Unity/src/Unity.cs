// Stand-in for Microsoft.Practices.Unity: the container interface (named by RALVIDOR.Infrastructure's
// IUnityContainerConfigurator) and the attribute that marks a property for injection (RALVIDOR.Match.Module's
// SCCService). No container is rebuilt.
using System;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class DependencyAttribute : Attribute
    {
    }
}
