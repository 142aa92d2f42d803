using System.ComponentModel;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.GameSpecific.S2022;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// Match-wide hub details and settings: period timing, motor mode and pulse timing, and cargo
    /// thresholds. Times and durations are plain ints, and the interface fixes no unit for them.
    /// CargoBonusThresholdShort and CargoBonusThresholdLong are named differently from
    /// CargoBonusShortThreshold and CargoBonusLongThreshold on IGameScoreCalculator. Motor modes
    /// are free strings, so the valid values are set by the implementation.
    /// </summary>
    public interface IGameSpecificDetailsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Resets changeable items to default, such as when new match is ready to be defined.
        /// </summary>
        void Reset();

        /// <summary>
        /// Are the game specific details end points editable?
        /// </summary>
        bool GameSpecificDetailsAreEditable { get; set; }

        /// <summary>
        /// Number of Cargo mismounts
        /// </summary>
        HubCargoCounts CargoMiscounts { get; set; }

        /// <summary>
        /// Lets us know if there's any Cargo mismounts in the lower hub
        /// </summary>
        bool LowerHubAnyMiscounts { get; set; }

        /// <summary>
        /// Lets us know if there's any Cargo mismounts in the upper hub
        /// </summary>
        bool UpperHubAnyMiscounts { get; set; }

        /// <summary>
        /// Raw count of total cargo
        /// </summary>
        HubCargoCounts RawTotalCargoCounts { get; set; }

        /// <summary>
        /// Holds upper hub status
        /// </summary>
        GameDetailsStatusInfo UpperHubStatusInfo { get; set; }

        /// <summary>
        /// Holds lower hub status
        /// </summary>
        GameDetailsStatusInfo LowerHubStatusInfo { get; set; }

        /// <summary>
        /// Auto time
        /// </summary>
        int AutoTime { get; set; }

        /// <summary>
        /// Teleop time
        /// </summary>
        int TeleopTime { get; set; }

        /// <summary>
        /// Timeout time
        /// </summary>
        int TimeoutTime { get; set; }

        /// <summary>
        /// Auto start delay between final counting and verig start
        /// </summary>
        int AutoScoringDelay { get; set; }

        /// <summary>
        /// Teleop start delay between auto and teleop times
        /// </summary>
        int TeleopScoringDelay { get; set; }

        /// <summary>
        /// Determines whether to use or ignore final valid counts for scores and ranking points
        /// </summary>
        bool UsingManualScoring { get; set; }

        /// <summary>
        /// Determines upper motor's motor mode
        /// </summary>
        string UpperMotorMode { get; set; }

        /// <summary>
        /// Determines lower motor's motor mode
        /// </summary>
        string LowerMotorMode { get; set; }

        /// <summary>
        /// Determines pulse motor's pulse on duration
        /// </summary>
        int PulseOnDuration { get; set; }

        /// <summary>
        /// Determines pulse motor's pulse off duration
        /// </summary>
        int PulseOffDuration { get; set; }

        /// <summary>
        /// Determines the quintet threshold
        /// </summary>
        int QuintetThreshold { get; set; }

        /// <summary>
        /// Determines the Cargo bonus short threshold
        /// </summary>
        int CargoBonusThresholdShort { get; set; }

        /// <summary>
        /// Determines the Cargo bonus long threshold
        /// </summary>
        int CargoBonusThresholdLong { get; set; }
    }
}
