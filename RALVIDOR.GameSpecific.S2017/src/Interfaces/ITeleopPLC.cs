using RALVIDOR.GameSpecific.S2017.Enums;

namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    /// <summary>
    /// Defines access to the PLC for Teleop points.
    /// </summary>
    public interface ITeleopPLC
    {
        short FuelLow { get; set; }
        short FuelHigh { get; set; }
        /// <summary>
        /// Touchpad states use EndGameType, so each is either None or ReadyForTakeoff.
        /// </summary>
        EndGameType TouchpadNear { get; set; }
        EndGameType TouchpadMiddle { get; set; }
        EndGameType TouchpadFar { get; set; }
        SteamFlowLightingType Steamflow_Speed { get; set; }
    }
}
