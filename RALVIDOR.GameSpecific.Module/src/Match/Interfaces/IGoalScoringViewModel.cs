using System.ComponentModel;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// Cargo entry for one alliance in one stage. Alliance, Type and ParentViewModel are get-only
    /// and fixed for this view model's lifetime. Only the lower and upper counts change.
    /// </summary>
    public interface IGoalScoringViewModel : INotifyPropertyChanged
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
        /// Denotes the Type for this GoalScoringViewmodel
        /// </summary>
        GoalStageType Type { get; }

        /// <summary>
        /// Denotes Cargo in the lower hub for this alliance
        /// </summary>
        int Cargo_Lower { get; set; }

        /// <summary>
        /// Denotes Cargo in the upper hub for this alliance
        /// </summary>
        int Cargo_Upper { get; set; }

        /// <summary>
        /// Resets changeable items to default, such as when new match is ready to be defined.
        /// </summary>
        void Reset();        
    }
}
