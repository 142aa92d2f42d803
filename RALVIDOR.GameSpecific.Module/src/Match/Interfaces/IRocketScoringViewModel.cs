/*
 * Defines a bindable view model for one rocket. It holds six bay slots in three levels of left and
 * right, a Complete flag, and the RocketType and AllianceType pair that the style converter reads.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2019.Enums;
using System.ComponentModel;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    public interface IRocketScoringViewModel : INotifyPropertyChanged
    {
        IAllianceScoringViewModel ParentViewModel { get; }

        AllianceType Alliance { get; }

        RocketType Rocket { get; }

        BayScoringType TopLeft { get; set; }
        BayScoringType TopRight { get; set; }
        BayScoringType MidLeft { get; set; }
        BayScoringType MidRight { get; set; }
        BayScoringType LowLeft { get; set; }
        BayScoringType LowRight { get; set; }
        bool Complete { get; set; }

        void Reset();
    }
}
