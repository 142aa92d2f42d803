/*
 * Backs the log window for one team's station in a match: match and team numbers, alliance,
 * station, and a collection of per-entry log rows, all raising change notification. Closing is
 * handed to the review controller through CloseWindowCommand.
 */
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Mvvm;
using RALVIDOR.Common.Base.Enums;
using System.Windows.Input;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class MatchShowLogViewModel : BindableBase
    {
        private IMatchReviewController controller;

        public MatchShowLogViewModel(IMatchReviewController controllerParam)
        {
            controller = controllerParam;
            this.closeWindow = new DelegateCommand(OnCloseWindow);
        }

        private int matchNumber;
        public int MatchNumber { get => matchNumber; set => SetProperty(ref matchNumber, value); }

        private int teamNumber;
        public int TeamNumber { get => teamNumber; set => SetProperty(ref teamNumber, value); }


        private AllianceType alliance;
        public AllianceType Alliance { get => alliance; set => SetProperty(ref alliance, value); }


        private StationType station;
        public StationType Station { get => station; set => SetProperty(ref station, value); }

        private ObservableCollection<MatchShowLogDetailViewModel> logDetails;
        /// <summary>
        /// Replacing LogDetails notifies the view of the new collection; additions and removals
        /// within it are reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<MatchShowLogDetailViewModel> LogDetails { get => logDetails; set => SetProperty(ref logDetails, value); }


        private DelegateCommand closeWindow;
        public ICommand CloseWindowCommand { get { return this.closeWindow; } }
        /// <summary>
        /// The command is built without a can-execute predicate, so it is always enabled.
        /// </summary>
        private void OnCloseWindow() { controller.CloseLog(); }

    }
}
