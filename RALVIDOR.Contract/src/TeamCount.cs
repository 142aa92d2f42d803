/*
 * Pairs a team id with a running count in a data contract. It raises no change events, and a new
 * instance starts at Count 0.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class TeamCount
    {
        private int _teamID;
        private int _count;

        public TeamCount(int teamID)
        {
            _teamID = teamID;
        }

        [DataMember]
        public int TeamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }

        [DataMember]
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
    }
}
