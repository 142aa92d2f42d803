/*
 * Data contract that carries a sync context, a change batch and a list of batch file names through
 * serialization.
 */
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace RALVIDOR.SyncService.Base
{
    /// <summary>
    /// KnownType lets the DataContractSerializer handle SyncIdFormatGroup instances that appear
    /// inside the members below.
    /// </summary>
    [KnownType(typeof(SyncIdFormatGroup))]
    [DataContract()]
    public class SyncBatchInfo
    {
        [DataMember()]
        public DbSyncContext DataRetriever { get; set; }

        [DataMember()]
        public ChangeBatch ChangeBatch { get; set; }

        [DataMember()]
        public List<string> BatchFiles{ get; set; }
    }
}
