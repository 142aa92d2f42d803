namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    /// <summary>
    /// Defines access to the PLC for rotor points.
    /// </summary>
    public interface IRotorsPLC
    {
        /// <summary>
        /// Only rotors 1 and 2 have an Auto flag, matching Rotor1Auto and Rotor2Auto in the data
        /// contracts.
        /// </summary>
        bool Rotor1_Engaged { get; set; }
        bool Rotor1_Auto { get; set; }
        bool Rotor2_Engaged { get; set; }
        bool Rotor2_Auto { get; set; }
        bool Rotor3_Engaged { get; set; }
        bool Rotor4_Engaged { get; set; }
    }
}
