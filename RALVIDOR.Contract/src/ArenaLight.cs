/*
 * Pairs an alliance with a light state as a plain value holder; it does not derive from Info, so
 * changing either property raises no events and tracks nothing.
 */
using System.Runtime.Serialization;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    public class ArenaLight
    {
        private ArenaLightState _state;
        private AllianceType _alliance;

        public ArenaLight() { }

        public ArenaLight(AllianceType alliance, ArenaLightState state)
        {
            _alliance = alliance;
            _state = state;
        }

        [DataMember]
        public ArenaLightState State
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
    }
}
