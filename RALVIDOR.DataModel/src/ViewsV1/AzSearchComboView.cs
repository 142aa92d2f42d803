/*
 * Flat search row with an id, type string, year, description and code; rows flagged Deleted come
 * back too, so readers must filter them.
 */
using System;

namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class AzSearchComboView
    {
        public Guid RALVIDORId { get; set; }
        public string Type { get; set; }
        public int Year { get; set; }
        public string Description { get; set; }
        public string ReferenceCode { get; set; }
        public bool Deleted { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
