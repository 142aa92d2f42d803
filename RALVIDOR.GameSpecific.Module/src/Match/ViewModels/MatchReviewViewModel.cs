/*
 * Backs a match review screen with a collection of match rows, the selected index and item, and
 * three commands that act on the selection. Edit and post ask the injected controller's
 * GameController whether editing is allowed, post also needs a selected item, and show-log needs
 * only a non-negative index. Prism's DelegateCommand does not requery by itself, so the selection
 * setters call RaiseCanExecuteChanged to refresh command state. Executing a command hands the work
 * to the controller.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class MatchReviewViewModel : BindableBase
    {
        
        private ObservableCollection<MatchReviewDetailViewModel> matchReviewDetails;
        public ObservableCollection<MatchReviewDetailViewModel> CurrentResults
        { 
            get { return matchReviewDetails; }
            set
            {
                // Cleared before the new collection is stored so an index from the old list is not
                // carried over into the new one; going through the setter also refreshes all three
                // commands.
                SelectedIndex = -1;
                this.SetProperty(ref matchReviewDetails, value);
            }
        }

        /// <summary>
        /// Initialised on the field rather than through the setter, because the setter calls the
        /// commands, which are only created in the constructor after field initialisers run.
        /// </summary>
        private int selectedIndex = -1;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { 
                this.SetProperty(ref selectedIndex, value);

                // Update anything that can be used
                editMatchCommand.RaiseCanExecuteChanged();
                postResultCommand.RaiseCanExecuteChanged();
                showLogCommand.RaiseCanExecuteChanged();
            }
        }

        private MatchReviewDetailViewModel selectedItem;
        public MatchReviewDetailViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                this.SetProperty(ref selectedItem, value);
                // Show-log is not refreshed here because its check depends on SelectedIndex only.
                editMatchCommand.RaiseCanExecuteChanged();
                postResultCommand.RaiseCanExecuteChanged();
            }
        }


        private DelegateCommand editMatchCommand;
        private DelegateCommand postResultCommand;
        private DelegateCommand<Tuple<AllianceType, StationType>> showLogCommand;

        private ILogger logger;
        private IMatchReviewController matchReviewController;

        public MatchReviewViewModel(
            IMatchReviewController matchReviewControllerParam,
            ILogger<MatchReviewViewModel> loggerParam)
        {
            logger = loggerParam;
            matchReviewController = matchReviewControllerParam;

            editMatchCommand = new DelegateCommand(OnEditMatchCommand, CanEditMatchCommand);
            // Posting shares the edit check and also requires a selected row.
            postResultCommand = new DelegateCommand(OnPostResultCommand, CanPostResultCommand);

            showLogCommand = new DelegateCommand<Tuple<AllianceType, StationType>>(OnShowLogCommand, CanShowLogCommand);
        }

        public ICommand EditMatchCommand
        {
            get { return editMatchCommand; }
        }

        public ICommand PostResultCommand
        {
            get { return postResultCommand; }
        }

        public ICommand ShowLogCommand
        {
            get { return showLogCommand; }
        }

        private void OnEditMatchCommand()
        {
            // No selection data is passed here, unlike posting.
            matchReviewController.GameController.ShowEditMatch();
        }

        private void OnPostResultCommand()
        {
            // CanPostResultCommand keeps this command disabled while SelectedItem is null, so this
            // dereference relies on execution going through the command's can-execute check.
            matchReviewController.GameController.AudienceShowMatchResult(SelectedItem.TournamentLevel, SelectedItem.MatchNumber);
        }

        private bool CanEditMatchCommand()
        {
            // The result depends on controller state; this class re-asks only when a selection
            // setter raises CanExecuteChanged.
            return matchReviewController.GameController.CanEditMatch();
        }

        private bool CanPostResultCommand()
        {
            return SelectedItem != null && CanEditMatchCommand();
        }

        private void OnShowLogCommand(Tuple<AllianceType, StationType> param)
        {
            // A null parameter does nothing.
            if (param != null)
            {
                // The row comes from the index, not SelectedItem; CanShowLogCommand only ensures
                // the index is at least zero.
                MatchReviewDetailViewModel rec = CurrentResults[SelectedIndex];
                // Stays 0 when the alliance or station matches none of the cases below, and 0 is
                // then passed to ShowLog.
                int team = 0;

                // Example: (Blue, Station2) selects TeamNumberBlue2 of the row.
                switch (param.Item1)
                {
                    case AllianceType.Red:
                        switch (param.Item2)
                        {
                            case StationType.Station1:
                                team = rec.TeamNumberRed1;
                                break;
                            case StationType.Station2:
                                team = rec.TeamNumberRed2;
                                break;
                            case StationType.Station3:
                                team = rec.TeamNumberRed3;
                                break;
                        }
                        break;

                    case AllianceType.Blue:
                        switch (param.Item2)
                        {
                            case StationType.Station1:
                                team = rec.TeamNumberBlue1;
                                break;
                            case StationType.Station2:
                                team = rec.TeamNumberBlue2;
                                break;
                            case StationType.Station3:
                                team = rec.TeamNumberBlue3;
                                break;
                        }
                        break;
                }

                // Alliance and station are passed unchanged alongside the resolved team number and
                // the row's match id and number.
                matchReviewController.ShowLog(rec.MatchId, rec.MatchNumber, team, param.Item1, param.Item2);
            }
            
        }

        private bool CanShowLogCommand(Tuple<AllianceType, StationType> param)
        {
            // The parameter is ignored; any index at or above zero enables the command.
            return (SelectedIndex >= 0);
        }
    }
}
