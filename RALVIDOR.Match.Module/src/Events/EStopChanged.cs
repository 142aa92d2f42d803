///
/// EStopChanged.cs
/// RALVIDOR.Match.Module.Events
///
/// This file defines the EStop changed event which duplicates a lot of the 
/// DSSStatusChanged event so that the Status Light Panel can subscribe to only the EStop status events
///

#region  Using Directives
using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Contract;
#endregion

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Payload for EStopChanged: which alliance station's emergency stop changed and whether it is
    /// now pressed. The parameterless constructor leaves Alliance and Station at their enum
    /// defaults and Pressed false.
    /// </summary>
    public class EStop
    {
        private AllianceType _alliance;
        private StationType _station;
        private bool _pressed;
        
        public EStop(){}

        public EStop(AllianceType alliance, StationType station, bool pressed)
        {
            _alliance = alliance;
            _station = station;
            _pressed = pressed;
        }

        public AllianceType Alliance
        {
            get
            {
                return _alliance;
            }
            set
            {
                _alliance = value;
            }
        }

        public StationType Station
        {
            get
            {
                return _station;
            }
            set
            {
                _station = value;
            }
        }

        public bool Pressed
        {
            get
            {
                return _pressed;
            }
            set
            {
                _pressed = value;
            }
        }
    }

    /// <summary>
    /// Separate event so subscribers can listen for emergency stop changes only.
    /// </summary>
    public class EStopChanged : CompositeWpfEvent<EStop> { }
}
