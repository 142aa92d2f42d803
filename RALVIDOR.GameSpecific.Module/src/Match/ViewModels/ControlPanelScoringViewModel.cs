/*
 * Holds one alliance's control panel scoring state for binding, raising change notifications
 * through Prism's BindableBase whenever a property value actually changes. The two commands let
 * the view set the stage 2 and stage 3 unlocks; each first marks the parent alliance score as
 * edited before commit, then applies the flag. Alliance is read through the parent, so an instance
 * built with the parameterless constructor reports AllianceType.None until ParentViewModel is
 * assigned. Reset clears the stage flags and the target color.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2021.Enums;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class ControlPanelScoringViewModel : BindableBase, IControlPanelScoringViewModel
    {
        #region Public interface implementation
        public IAllianceScoringViewModel ParentViewModel { get; set; }

        /// <summary>
        /// The null-conditional fallback keeps bindings working when no parent is set, giving
        /// AllianceType.None.
        /// </summary>
        public AllianceType Alliance => ParentViewModel?.Alliance ?? AllianceType.None;
        #endregion Public interface implementation

        #region Constructors
        /// <summary>
        /// Leaves ParentViewModel null; the commands still run but skip the edited flag until a
        /// parent is assigned.
        /// </summary>
        public ControlPanelScoringViewModel()
        {
            stage2UnlockedCommand = new DelegateCommand<bool?>(OnStage2UnlockedCommand);
            stage3UnlockedCommand = new DelegateCommand<bool?>(OnStage3UnlockedCommand);
        }

        public ControlPanelScoringViewModel(IAllianceScoringViewModel parentParam)
        {
            ParentViewModel = parentParam;

            stage2UnlockedCommand = new DelegateCommand<bool?>(OnStage2UnlockedCommand);
            stage3UnlockedCommand = new DelegateCommand<bool?>(OnStage3UnlockedCommand);
        }
        #endregion Constructors

        #region ControlPanel properties
        public bool Stage1_Unlocked
        {
            get
            {
                return stage1_unlocked;
            }
            set
            {
                // SetProperty raises PropertyChanged only when the new value differs, so assigning
                // false again does nothing.
                SetProperty(ref stage1_unlocked, value);
            }
        }

        public bool Stage2_Unlocked_Rotation
        {
            get
            {
                return stage2_unlocked;
            }
            set
            {
                SetProperty(ref stage2_unlocked, value);
            }
        }

        public bool Stage3_Unlocked_Color
        {
            get
            {
                return stage3_unlocked;
            }
            set
            {
                SetProperty(ref stage3_unlocked, value);
            }
        }

        public Double Stage2_Current_Rotations
        {
            get
            {
                return stage2_current_rotations;
            }
            set
            {
                SetProperty(ref stage2_current_rotations, value);
            }
        }

        public ControlPanelColorType Stage3_TargetColor
        {
            get
            {
                return stage3_target_color;
            }
            set
            {
                SetProperty(ref stage3_target_color, value);
            }
        }

        public ControlPanelColorType ControlPanel_CurrentColor
        {
            get
            {
                return controlpanel_current_color;
            }
            set
            {
                SetProperty(ref controlpanel_current_color, value);
            }
        }

        public ICommand Stage2UnlockedCommand => stage2UnlockedCommand;

        /// <summary>
        /// The edited flag is set even when param is null. A command fired without a parameter
        /// therefore still marks the score as changed while leaving the stage 2 flag untouched.
        /// </summary>
        private void OnStage2UnlockedCommand(bool? param)
        {
            if (ParentViewModel != null)
                ParentViewModel.AllianceScoreEditedBeforeCommit = true;
            if (param.HasValue)
                Stage2_Unlocked_Rotation = param.Value;
        }

        public ICommand Stage3UnlockedCommand => stage3UnlockedCommand;

        /// <summary>
        /// Same order as stage 2: mark the parent as edited first, then copy the flag only if a
        /// value came in.
        /// </summary>
        private void OnStage3UnlockedCommand(bool? param)
        {
            if (ParentViewModel != null)
                ParentViewModel.AllianceScoreEditedBeforeCommit = true;
            if (param.HasValue)
                Stage3_Unlocked_Color = param.Value;
        }
        #endregion ControlPanel properties

        /// <summary>
        /// Stage2_Current_Rotations and ControlPanel_CurrentColor keep their values; only the three
        /// unlock flags and the target color return to their initial state.
        /// </summary>
        public void Reset()
        {
            Stage1_Unlocked = false;
            Stage2_Unlocked_Rotation = false;
            Stage3_Unlocked_Color = false;
            Stage3_TargetColor = ControlPanelColorType.CPCT_Unknown;
        }

        #region Member variables
        private bool stage1_unlocked = false;
        private bool stage2_unlocked = false;
        private bool stage3_unlocked = false;

        private double stage2_current_rotations = 0.0;
        private ControlPanelColorType stage3_target_color = ControlPanelColorType.CPCT_Unknown;
        private ControlPanelColorType controlpanel_current_color = ControlPanelColorType.CPCT_Unknown;

        /// <summary>
        /// Created once in each constructor and exposed read-only through the ICommand properties.
        /// </summary>
        private DelegateCommand<bool?> stage2UnlockedCommand;
        private DelegateCommand<bool?> stage3UnlockedCommand;
        #endregion Member variables
    }
}
