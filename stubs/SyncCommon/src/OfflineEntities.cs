// Stand-in for the Sync Framework toolkit's offline entity types (SyncCommon OfflineEntityBase, OfflineTrackingBase
// and Microsoft.Synchronization.Services.IOfflineEntity). No public properties, so EF Core maps nothing extra.
namespace Microsoft.Synchronization.Services
{
    /// <summary>An entity that takes part in offline sync.</summary>
    public interface IOfflineEntity
    {
    }
}

namespace SyncCommon
{
    /// <summary>Base class of the synced entities.</summary>
    public abstract class OfflineEntityBase : Microsoft.Synchronization.Services.IOfflineEntity
    {
    }

    /// <summary>Base class of the offline change-tracking rows.</summary>
    public abstract class OfflineTrackingBase
    {
    }
}
