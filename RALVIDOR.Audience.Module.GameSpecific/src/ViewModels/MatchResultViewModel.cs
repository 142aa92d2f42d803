using System.Collections.Generic;
using Prism.Mvvm;
using RALVIDOR.Audience.Module.GameSpecific.controls;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.GameSpecific.S2022;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    /// <summary>
    /// View model behind a match result: the animation to play first, then the teams of each alliance
    /// (ordered by station) and each alliance's final score.
    /// </summary>
    public class MatchResultViewModel<TTeam> : BindableBase
    {
        private List<TTeam> redTeams;
        private List<TTeam> blueTeams;
        private AudienceGameSpecific redScore;
        private AudienceGameSpecific blueScore;

        public string AnimationFile { get; set; }

        public AnimationRenderingType AnimationRenderingOption { get; set; }

        public vlcControlPersistentData vlcPersistentData { get; set; }

        public List<TTeam> RedTeams
        {
            get => redTeams;
            set => SetProperty(ref redTeams, value);
        }

        public List<TTeam> BlueTeams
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
