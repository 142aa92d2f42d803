/*
 * Alliance row type that adds a set of event participants, started empty in the constructor, to
 * the AllianceBase columns.
 */
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class Alliance: AllianceBase
    {
        public Alliance()
        {
            EventParticipants = new HashSet<EventParticipant>();
        }

        public virtual ICollection<EventParticipant> EventParticipants { get; set; }

    }
}
