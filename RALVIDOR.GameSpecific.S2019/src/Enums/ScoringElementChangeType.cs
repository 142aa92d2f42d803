/*
 * Bit flags over a 64-bit long, one per scoring element that can change, so a single value can
 * report several changes at once. The groups are phase completion, per-robot start level, hab line
 * and endgame, the six bays on each rocket side, rocket completion, cargo ship bays, pre-match
 * bays, and the field control and violation bits. The names of the phase and per-robot flags match
 * the properties of IAlliancePLC; HabLine_Robot2, for example, is bit 7.
 */
using System;

namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// Master bitflag list of possible changes to scoring elements
    /// </summary>
    [Flags]
    public enum ScoringElementChangeType : long
    {
        None = 0,
        Scoring_PreMatchComplete = 1 << 0,
        Scoring_SandstormComplete = 1 << 1,
        Scoring_TeleopComplete = 1 << 2,

        PreMatchLevel_Robot1 = 1 << 3,
        PreMatchLevel_Robot2 = 1 << 4,
        PreMatchLevel_Robot3 = 1 << 5,

        HabLine_Robot1 = 1 << 6,
        HabLine_Robot2 = 1 << 7,
        HabLine_Robot3 = 1 << 8,

        EndGame_Robot1 = 1 << 9,
        EndGame_Robot2 = 1 << 10,
        EndGame_Robot3 = 1 << 11,

        Rocket_ScoreSide_TopLeft = 1 << 12,
        Rocket_ScoreSide_TopRight = 1 << 13,
        Rocket_ScoreSide_MidLeft = 1 << 14,
        Rocket_ScoreSide_MidRight = 1 << 15,
        Rocket_ScoreSide_LowLeft = 1 << 16,
        Rocket_ScoreSide_LowRight = 1 << 17,

        Rocket_FarSide_TopLeft = 1 << 18,
        Rocket_FarSide_TopRight = 1 << 19,
        Rocket_FarSide_MidLeft = 1 << 20,
        Rocket_FarSide_MidRight = 1 << 21,
        Rocket_FarSide_LowLeft = 1 << 22,
        Rocket_FarSide_LowRight = 1 << 23,

        Rocket_ScoreSide_Complete = 1 << 24,
        Rocket_FarSide_Complete = 1 << 25,

        CargoShip_Bay1 = 1 << 26,
        CargoShip_Bay2 = 1 << 27,
        CargoShip_Bay3 = 1 << 28,
        CargoShip_Bay4 = 1 << 29,
        CargoShip_Bay5 = 1 << 30,
        /// <summary>
        /// From here on the shift is done on a long literal. As an int, 1 &lt;&lt; 31 is negative
        /// and would set all upper bits when widened to long. Int shifts also wrap modulo 32, so 1
        /// &lt;&lt; 32 would equal 1 and collide with Scoring_PreMatchComplete.
        /// </summary>
        CargoShip_Bay6 = 1L << 31,
        CargoShip_Bay7 = 1L << 32,
        CargoShip_Bay8 = 1L << 33,

        /// <summary>
        /// Pre-match flags exist only for bays 1–3 and 6–8, matching ICargoShipPLC.
        /// </summary>
        CargoShip_PreMatch_Bay1 = 1L << 34,
        CargoShip_PreMatch_Bay2 = 1L << 35,
        CargoShip_PreMatch_Bay3 = 1L << 36,
        CargoShip_PreMatch_Bay6 = 1L << 37,
        CargoShip_PreMatch_Bay7 = 1L << 38,
        CargoShip_PreMatch_Bay8 = 1L << 39,

        Scoring_SandstormMotorOn = 1L << 40,
        Scoring_MagnetsOn = 1L << 41,
        Scoring_RpViaViolation_RocketTouch = 1L << 42,
        Scoring_RpViaViolation_RemovePieces = 1L << 43,

        /// <summary>
        /// Bit 44 is unassigned; the referee endgame flags start at bit 45.
        /// </summary>
        EndGame_Robot1_Referee = 1L << 45,
        EndGame_Robot2_Referee = 1L << 46,
        EndGame_Robot3_Referee = 1L << 47
    }
}
