/*
 * Holds the lower and upper cargo counts for one goal stage of an alliance. Each change is pushed
 * to the parent alliance scoring view model so it can recompute its cargo totals. When an input
 * loses focus, the parent's score is marked as edited before commit. The parameterless constructor
 * leaves the parent null. In that case the counts still update, but no totals are recomputed and
 * Alliance reports Blue.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2022.Enums;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class GoalScoringViewModel : BindableBase, IGoalScoringViewModel
    {
        DelegateCommand lostFocusCommand;

        public IAllianceScoringViewModel ParentViewModel { get; set; }
        /// <summary>
        /// Without a parent, Blue is returned as the fallback alliance.
        /// </summary>
        public AllianceType Alliance { get { return (ParentViewModel != null) ? ParentViewModel.Alliance : AllianceType.Blue; } }
        public GoalStageType Type { get; }

        public GoalScoringViewModel()
        {
            lostFocusCommand = new DelegateCommand(OnLostFocusCommand);
        }

        public GoalScoringViewModel(IAllianceScoringViewModel parentParam, GoalStageType typeParam)
        {
            ParentViewModel = parentParam;
            Type = typeParam;
            lostFocusCommand = new DelegateCommand(OnLostFocusCommand);
        }

        public ICommand LostFocusCommand { get { return lostFocusCommand; } }
        private void OnLostFocusCommand()
        {
            // With no parent, losing focus has no effect.
            if (ParentViewModel != null)
            {
                ParentViewModel.AllianceScoreEditedBeforeCommit = true;
            }
        }

        int cargo_lower;
        public int Cargo_Lower
        {
            get => cargo_lower;
            set
            {
                SetProperty(ref cargo_lower, value);
                // The recalculation runs after SetProperty, so the parent reads the new count.
                ParentViewModel?.CalculateCargoCountTotals();

            }
        }

        int cargo_upper;
        public int Cargo_Upper
        {
            get => cargo_upper;
            set
            {
                SetProperty(ref cargo_upper, value);
                ParentViewModel?.CalculateCargoCountTotals();
            }
        }

        /// <summary>
        /// Both counts are zeroed through their setters rather than the fields, so bindings are
        /// notified and the parent's totals drop to match.
        /// </summary>
        public void Reset()
        {
            Cargo_Lower = 0;
            Cargo_Upper = 0;
            ParentViewModel?.CalculateCargoCountTotals();
        }
    }
}
