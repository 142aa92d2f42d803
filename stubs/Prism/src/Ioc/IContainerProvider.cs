// Stand-in for Prism.Ioc (Prism.Core); the project names only the namespace.
using System;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);
    }
}
