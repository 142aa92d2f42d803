using System.ComponentModel;
using System.Windows.Input;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// One robot's auto line and end game entry. TaxiCommand and HangarEntryCommand act on Taxi and
    /// HangarEntry. Station and team number are settable, while Alliance and ParentViewModel stay
    /// fixed.
    /// </summary>
    public interface IRobotScoringViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Parent AllianceScoreModel that this RobotScoreModel is under
        /// </summary>
        IAllianceScoringViewModel ParentViewModel { get; }

        /// <summary>
        /// Type of Alliance for Robot
        /// </summary>
        AllianceType Alliance { get; }

        /// <summary>
        /// Station number the robot is assigned to
        /// </summary>
        StationType Station { get; set; }

        /// <summary>
        /// Team number for the robot in this station
        /// </summary>
        string RobotTeamNumber { get; set; }

        /// <summary>
        /// Command to toggle taxi
        /// </summary>
        ICommand TaxiCommand { get; }

        /// <summary>
        /// Denotes Taxi only for the robot
        /// </summary>
        RobotAutoLineType Taxi { get; set; }

        /// <summary>
        /// Command to toggle hangar entry from None to Failed to the correct level for this robot
        /// </summary>
        ICommand HangarEntryCommand { get; }

        /// <summary>
        /// Selected level for this robot
        /// </summary>
        RobotEndGameType HangarEntry { get; set; }

        /// <summary>
        /// Resets changeable items to default, such as when new match is ready to be defined.
        /// </summary>
        void Reset();
    }
}
