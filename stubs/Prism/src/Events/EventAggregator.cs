// Stand-in for Prism.Events (Prism.Core); the project names only the namespace.
namespace Prism.Events
{
    public interface IEventAggregator
    {
    }
}
