using System;

namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// Master bitflag list of possible changes to Field Test equipment
    /// </summary>
    [Flags]
    public enum FieldTestElementChangeType : int
    {
        /// <summary>
        /// Not sure why you're here...
        /// </summary>
        None = 0,
        /// <summary>
        /// Turn on the magnets on the blue alliance station
        /// </summary>
        Magnets_Blue = 1,
        /// <summary>
        /// Turn on the magnets on the red alliance station
        /// </summary>
        Magnets_Red = 2,
        /// <summary>
        /// Turn on the sandstorm section on the blue alliance station
        /// </summary>
        Sandstorm_Blue = 4,
        /// <summary>
        /// Turn on the sandstorm section on the red alliance station
        /// </summary>
        Sandstorm_Red = 8,
        /// <summary>
        /// Not a bitflag; This is a 'set lights like this' command. See PLC Ladder for details.
        /// </summary>
        CargoShipLights = 16
    }
}
