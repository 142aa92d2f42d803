// Stand-in for Prism.Ioc (Prism.Core); the project names only the namespace.
namespace Prism.Ioc
{
    public interface IContainerProvider
    {
    }
}
