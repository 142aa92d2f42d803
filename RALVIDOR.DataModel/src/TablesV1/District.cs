/*
 * District row linking to its season and holding lists of its teams and events.
 */
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class District : DistrictBase
    {
        public District()
        {
            Events = new List<FIRSTEvent>();
            Teams = new List<Team>();
        }

        public virtual Season Season { get; set; }
        /// <summary>
        /// Private setters: callers add to or clear the list the constructor made; they cannot
        /// replace it.
        /// </summary>
        public virtual ICollection<Team> Teams { get; private set; }
        public virtual ICollection<FIRSTEvent> Events { get; private set; }
    }
}
