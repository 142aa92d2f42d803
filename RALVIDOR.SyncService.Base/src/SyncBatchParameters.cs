/*
 * Holds destination knowledge and an unsigned batch size as settable inputs for building a batch.
 */
using Microsoft.Synchronization;

namespace RALVIDOR.SyncService.Base
{
    public class SyncBatchParameters
    {
        public SyncKnowledge DestinationKnowledge { get; set; }

        public uint BatchSize { get; set; }
    }
}
