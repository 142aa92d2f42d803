/*
 * Data contract pairing an alliance and station with a TeamLightState. It does not derive from
 * Info and raises no change events. The default constructor leaves all three enums at their zero
 * values.
 */
using RALVIDOR.Common.Base.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class TeamLight
    {
        private TeamLightState _state;
        private AllianceType _alliance;
        private StationType _station;

        public TeamLight()
        {
        }

        /// <summary>
        /// Sets all three values at once without checking them.
        /// </summary>
        public TeamLight(AllianceType alliance, StationType station, TeamLightState state)
        {
            _alliance = alliance;
            _station = station;
            _state = state;
        }

        [DataMember]
        public TeamLightState State
        {
            get { return _state; }
            set { _state = value; }
        }

        [DataMember]
        public AllianceType Alliance
        {
            get { return _alliance; }
            set { _alliance = value; }
        }

        [DataMember]
        public StationType Station
        {
            get { return _station; }
            set { _station = value; }
        }
    }
}
