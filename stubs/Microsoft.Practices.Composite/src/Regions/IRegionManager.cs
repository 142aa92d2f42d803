// Stand-in for Microsoft.Practices.Composite.Regions (Composite Application Library): the region manager and region
// interfaces the older classes take and call. There is no CAL shell in the tree, so nothing here implements them.
namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        void Activate(object view);
    }

    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}
