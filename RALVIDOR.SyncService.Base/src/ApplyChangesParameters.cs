/*
 * Bundles sync group metadata, a DataSet and the sync session into one settable argument object
 * for applying changes.
 */
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;

using System.Data;

namespace RALVIDOR.SyncService.Base
{
    public class ApplyChangesParameters
    {
        public SyncGroupMetadata SyncGroupMetadata { get; set; }
        public DataSet DataSet { get; set; }
        public SyncSession SyncSession { get; set; }
    }
}
