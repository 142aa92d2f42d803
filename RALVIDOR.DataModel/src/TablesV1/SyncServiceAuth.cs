/*
 * Holds a machine's sync service entry: its organization, an active flag, the RALVIDOR version
 * last seen and audit fields.
 */
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public class SyncServiceAuth
    {
        public string MachineName { get; set; }
        public string Organization { get; set; }
        public bool IsActive { get; set; }
        public string RALVIDORVersionLastSeen { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
