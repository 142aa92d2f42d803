using System;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// One key and value pair stored for an event.
    /// </summary>
    public abstract class FIRSTEventDetailBase
    {
        public Guid RALVIDOREventId { get; set; }
        public string DetailKey { get; set; }
        public string DetailValue { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
