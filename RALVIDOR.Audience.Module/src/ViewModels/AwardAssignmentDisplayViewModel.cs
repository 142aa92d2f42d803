using System.Linq;
using RALVIDOR.Contract;
using Prism.Mvvm;

namespace RALVIDOR.Audience.Module.ViewModels
{
    /// <summary>
    /// Award shown on the audience display: the award and its sponsor at once, the winning person or
    /// teams only once the winner is revealed.
    /// </summary>
    public class AwardAssignmentDisplayViewModel : BindableBase
    {
        private string eventDescription;
        private AudienceAwardInfo awardInfo;
        private bool revealWinner;

        public string EventDescription
        {
            get => eventDescription;
            set => SetProperty(ref eventDescription, value);
        }

        public AudienceAwardInfo AwardInfo
        {
            get => awardInfo;
            set
            {
                SetProperty(ref awardInfo, value);
                RaisePropertyChanged(nameof(Winners));
            }
        }

        public bool RevealWinner
        {
            get => revealWinner;
            set
            {
                SetProperty(ref revealWinner, value);
                RaisePropertyChanged(nameof(Winners));
            }
        }

        /// <summary>
        /// One line per winner: the person (if any), then "number - name" for each team.
        /// </summary>
        public string Winners
        {
            get
            {
                if (!RevealWinner || AwardInfo == null)
                {
                    return string.Empty;
                }
                var lines = (AwardInfo.AwardTeams ?? Enumerable.Empty<AwardTeam>().ToList()).Select(t => $"{t.Number} - {t.Name}").ToList();
                if (!string.IsNullOrEmpty(AwardInfo.PersonName))
                {
                    lines.Insert(0, AwardInfo.PersonName);
                }
                return string.Join("\n", lines);
            }
        }
    }
}
