/*
 * Queue message that pairs a job's Guid with a SyncServiceInfoTypes value, both settable and
 * unchecked.
 */
using System;

using RALVIDOR.Common.Base.Enums;


namespace RALVIDOR.SyncService.Base.QueueMessages
{
    public class SyncServiceInfo
    {
        public Guid JobId { get; set; }

        public SyncServiceInfoTypes SyncServiceInfoType { get; set; }
    }
}
