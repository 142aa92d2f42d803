using System.ComponentModel;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// Hub motor state for one alliance. Alliance tells which alliance the motor flags belong to.
    /// </summary>
    public interface IAllianceSpecificDetailsViewModel : INotifyPropertyChanged
    {
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        AllianceType Alliance { get; set; }

        /// <summary>
        /// Is the low goal motor currently on
        /// </summary>
        bool LowMotorOn { get; set; }

        /// <summary>
        /// Is the high goal motor currently on
        /// </summary>
        bool HighMotorOn { get; set; }

        /// <summary>
        /// Resets changeable items to default, such as when new match is ready to be defined.
        /// </summary>
        void Reset();

    }
}
