/*
 * Describes the control panel part of an alliance's scoring state as bindable properties: three
 * stage unlock flags, the current rotation count, and the target and current colors. It also
 * exposes the owning alliance view model and a Reset method.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2021.Enums;

using System.ComponentModel;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    public interface IControlPanelScoringViewModel : INotifyPropertyChanged
    {
        #region Public properties
        IAllianceScoringViewModel ParentViewModel { get; }

        AllianceType Alliance { get; }

        bool Stage1_Unlocked { get; set; }

        bool Stage2_Unlocked_Rotation { get; set; }

        bool Stage3_Unlocked_Color { get; set; }

        double Stage2_Current_Rotations { get; set; }

        ControlPanelColorType Stage3_TargetColor { get; set; }

        ControlPanelColorType ControlPanel_CurrentColor { get; set; }
        #endregion Public properties

        #region Public methods
        void Reset();
        #endregion Public methods
    }
}
