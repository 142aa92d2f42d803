/*
 * Bundles sync group metadata and the sync session into one settable argument object for getting
 * changes.
 */
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;

namespace RALVIDOR.SyncService.Base
{
    public class GetChangesParameters
    {
        public SyncGroupMetadata SyncGroupMetadata { get; set; }
        public SyncSession SyncSession { get; set; }
    }
}
