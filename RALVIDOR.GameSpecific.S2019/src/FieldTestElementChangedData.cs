using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// Field elements switched during field test; FieldTestElementChanged marks the members that carry a new
    /// value.
    /// </summary>
    public class FieldTestElementChangedData
    {
        public FieldTestElementChangeType FieldTestElementChanged { get; set; }
        public bool Magnets_Blue { get; set; }
        public bool Magnets_Red { get; set; }
        public bool Sandstorm_Blue { get; set; }
        public bool Sandstorm_Red { get; set; }
        public bool CargoShipLights { get; set; }
    }
}
