using System.Collections.Generic;
using Prism.Mvvm;
using RALVIDOR.Audience.Module.GameSpecific.controls;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.GameSpecific.S2022;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    /// <summary>
    /// View model behind the playoff match result: the animation to play first, then the teams of each
    /// alliance (ordered by station, the first carrying the alliance number) and each alliance's final score.
    /// </summary>
    public class MatchResultPlayoffViewModel : BindableBase
    {
        private List<AudiencePlayoffTeam> redTeams;
        private List<AudiencePlayoffTeam> blueTeams;
        private AudienceGameSpecific redScore;
        private AudienceGameSpecific blueScore;

        public string AnimationFile { get; set; }

        public AnimationRenderingType AnimationRenderingOption { get; set; }

        public vlcControlPersistentData vlcPersistentData { get; set; }

        public List<AudiencePlayoffTeam> RedTeams
        {
            get => redTeams;
            set => SetProperty(ref redTeams, value);
        }

        public List<AudiencePlayoffTeam> BlueTeams
        {
            get => blueTeams;
            set => SetProperty(ref blueTeams, value);
        }

        public AudienceGameSpecific RedScore
        {
            get => redScore;
            set => SetProperty(ref redScore, value);
        }

        public AudienceGameSpecific BlueScore
        {
            get => blueScore;
            set => SetProperty(ref blueScore, value);
        }
    }
}
