/*
 * Pairs a sync job id with the kind of sync information it refers to.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract
{
    public class SyncServiceInfo
    {
        public Guid JobId { get; set; }

        public SyncServiceInfoTypes SyncServiceInfoType { get; set; }
    }
}
