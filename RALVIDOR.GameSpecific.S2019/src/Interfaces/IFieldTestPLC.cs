using System;
using System.ServiceModel;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    /// <summary>
    /// Defines the expected elements output by the Field Test PLC
    /// </summary>
    public interface IFieldTestPLC
    {
        /// <summary>
        /// Turn on magnets on Blue Alliance Station
        /// TRUE = On
        /// </summary>
        Boolean Magnets_Blue { get; set; }

        /// <summary>
        /// Turn on magnets on Red Alliance Station
        /// TRUE = On
        /// </summary>
        Boolean Magnets_Red { get; set; }


        /// <summary>
        /// Turn on sandstorm section on Blue Alliance Station
        /// TRUE = On
        /// </summary>
        Boolean Sandstorm_Blue { get; set; }

        /// <summary>
        /// Turn on sandstorm section on Red Alliance Station
        /// TRUE = On
        /// </summary>
        Boolean Sandstorm_Red { get; set; }

        /// <summary>
        /// Set Cargo Ship lights MANUALLY to this variable
        /// A value of '0' is the 'Auto' value, which allows the RALVIDOR to drive the Cargo Ship lights automatically when triggering
        /// </summary>
        int CargoShipLights { get; set; }
    }
}
