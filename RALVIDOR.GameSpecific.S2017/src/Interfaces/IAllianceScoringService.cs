/*
 * Per-alliance scoring contract. Settable inputs hold counts of defenses, boulders and crossings
 * as bytes, plus scale-face and tower states. Get-only Int32 members expose the resulting points,
 * which callers cannot set directly.
 */
namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    using System;
    using RALVIDOR.GameSpecific.S2017.Enums;

    public interface IAllianceScoringService
    {
        /// <summary>
        /// Byte counts hold only 0 to 255.
        /// </summary>
        byte AutoDefensesReached { set; get; }
        byte AutoDefensesCrossed { set; get; }
        byte AutoBouldersLow { set; get; }
        byte AutoBouldersHigh { set; get; }

        byte TeleopBouldersLow { set; get; }
        byte TeleopBouldersHigh { set; get; }
        byte TeleopDefensesCrossed { set; get; }

        /// <summary>
        /// Scale faces reuse EndGameType, so each face is either None or ReadyForTakeoff.
        /// </summary>
        EndGameType TeleopChallengeScaleFaceA { set; get; }
        EndGameType TeleopChallengeScaleFaceB { set; get; }
        EndGameType TeleopChallengeScaleFaceC { set; get; }

        bool TeleopTowerSurrounded { set; get; }

        byte DefensesCrossingsPosition1 { set; get; }
        byte DefensesCrossingsPosition2 { set; get; }
        byte DefensesCrossingsPosition3 { set; get; }
        byte DefensesCrossingsPosition4 { set; get; }
        byte DefensesCrossingsPosition5 { set; get; }

        Int32 AutoPoints { get; }
        Int32 AutoReachPoints { get; }
        Int32 AutoCrossingPoints { get; }
        Int32 AutoBoulderPoints { get; }

        Int32 TeleopPoints { get; }
        Int32 TeleopCrossingPoints { get; }
        Int32 TeleopBoulderPoints { get; }
        Int32 TeleopChallengePoints { get; }
        Int32 TeleopScalePoints { get; }
        Int32 TeleopBreachPoints { get; }
        Int32 TeleopCapturePoints { get; }

        Int32 FoulPoints { get; }

        /// <summary>
        /// Get-only, like every point member here.
        /// </summary>
        Int32 TotalPoints { get; }
    }
}
