/*
 * Azure alliance row: the AllianceBase columns plus its event participants and owning event, with
 * the participant set created empty so new rows can be added to at once.
 */
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class AllianceAzure : AllianceBase
    {
        public AllianceAzure()
        {
            EventParticipants = new HashSet<EventParticipantAzure>();
        }

        public virtual ICollection<EventParticipantAzure> EventParticipants { get; set; }
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
    }
}
