/*
 * Holds one alliance's number and its four team slots as nullable, change-notifying properties, so
 * views can bind to each slot and the selection view models can fill the slots one pick at a time.
 */
using RALVIDOR.Contract;
using Prism.Mvvm;


namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AllianceSelectionAllianceViewModel : BindableBase
    {

        private int? allianceNumber;
        private int? captain;
        private int? first;
        private int? second;
        private int? alt;

        /// <summary>
        /// Copies each value from the given AudienceAlliance; a null argument leaves every property
        /// null. This is how the Change setters create an empty alliance from only a number.
        /// </summary>
        public AllianceSelectionAllianceViewModel(AudienceAlliance a)
        {
            if (a != null)
            {
                AllianceNumber = a.AllianceNumber;
                CaptainTeamNumber = a.CaptainTeamNumber;
                FirstRoundTeamNumber = a.FirstRoundTeamNumber;
                SecondRoundTeamNumber = a.SecondRoundTeamNumber;
                AlternateTeamNumber = a.AlternateTeamNumber;
            }
        }

        public int? AllianceNumber
        {
            get => allianceNumber;
            set => SetProperty(ref allianceNumber, value);
        }

        public int? CaptainTeamNumber
        {
            get => captain;
            set => SetProperty(ref captain, value);
        }

        public int? FirstRoundTeamNumber
        {
            get => first;
            set => SetProperty(ref first, value);
        }

        public int? SecondRoundTeamNumber
        {
            get => second;
            set => SetProperty(ref second, value);
        }

        public int? AlternateTeamNumber
        {
            get => alt;
            set => SetProperty(ref alt, value);
        }
    }
}
