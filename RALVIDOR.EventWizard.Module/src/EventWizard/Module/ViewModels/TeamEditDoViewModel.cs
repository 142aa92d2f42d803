/*
 * Backs a modal form that either adds a team or edits an existing one in the wizard's team list,
 * chosen by IsTeamEdit. onSave needs FullTeamList and VM to be set, and OriginalSelectedTeam as
 * well when editing, or it fails on a null reference. It validates the entered values in a fixed
 * order and stops at the first failure with a message box, leaving the form open. A valid add goes
 * to the data service and then reloads VM's team list. A valid edit sends both the original and
 * the new details to the service and copies only the changed fields onto VM.SelectedTeam. Save and
 * cancel both end by clearing the MainModalRegion and hiding the shell's modal overlay.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using RALVIDOR.Infrastructure;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.EventWizard.Module.ViewModels
{

    public class TeamEditDoViewModel : BindableBase
    {
        IEventWizardDataService service;
        IRegionManager regionManager;
        IMessageBoxService messageBox;
        ILogger logger;

        #region Get/Set
        private Guid ralvidorTeamId;
        public Guid RALVIDORTeamId { get => ralvidorTeamId; set => SetProperty(ref ralvidorTeamId, value); }

        private Guid ralvidorSeasonId;
        public Guid RALVIDORSeasonId { get => ralvidorSeasonId; set => SetProperty(ref ralvidorSeasonId, value); }

        private int teamNumber;
        public int TeamNumber { get => teamNumber; set => SetProperty(ref teamNumber, value); }

        private string teamNameLong;
        public string TeamNameLong { get => teamNameLong; set => SetProperty(ref teamNameLong, value); }

        private string teamNameShort;
        public string TeamNameShort { get => teamNameShort; set => SetProperty(ref teamNameShort, value); }

        private string city;
        public string City { get => city; set => SetProperty(ref city, value); }

        private string state;
        public string State { get => state; set => SetProperty(ref state, value); }

        private string country;
        public string Country { get => country; set => SetProperty(ref country, value); }

        private int? rookieYear;
        public int? RookieYear { get => rookieYear; set => SetProperty(ref rookieYear, value); }

        private TeamSelectionViewModel vm;
        public TeamSelectionViewModel VM { get => vm; set => SetProperty(ref vm, value); }

        private bool isTeamEdit;
        public bool IsTeamEdit { get => isTeamEdit; set => SetProperty(ref isTeamEdit, value); }

        private bool wasAddedFromUi;
        public bool WasAddedFromUi { get => wasAddedFromUi; set => SetProperty(ref wasAddedFromUi, value); }

        /// <summary>
        /// Starts at -1, the WPF selector value for no selection.
        /// </summary>
        private int selectedIndex = -1;
        public int SelectedIndex { get => selectedIndex; set => SetProperty(ref selectedIndex, value); }

        private bool teamNumberEditEnabled;
        public bool TeamNumberEditEnabled { get => teamNumberEditEnabled; set => SetProperty(ref teamNumberEditEnabled, value); }

        /// <summary>
        /// Snapshot of the team as it was when editing began; onSave uses it to leave the team's
        /// own number out of the duplicate check, to supply the saved team number, and to detect
        /// which fields changed.
        /// </summary>
        TeamSelectionTeamViewModel originalSelectedTeam;
        public TeamSelectionTeamViewModel OriginalSelectedTeam { get => originalSelectedTeam; set => SetProperty(ref originalSelectedTeam, value); }

        /// <summary>
        /// Teams already known to the wizard; onSave uses this list for the duplicate team-number
        /// check.
        /// </summary>
        List<TeamDetailEventWizard> fullTeamList;
        public List<TeamDetailEventWizard> FullTeamList { get => fullTeamList; set => SetProperty(ref fullTeamList, value); }
        #endregion


        public TeamEditDoViewModel(IEventWizardDataService serviceParam, IRegionManager regionManagerParam, IMessageBoxService messageBoxParam, ILogger<TeamEditDoViewModel> loggerParam)
        {
            service = serviceParam;
            regionManager = regionManagerParam;
            messageBox = messageBoxParam;
            logger = loggerParam;

            // CanClickButtons returns true, so both commands are always enabled.
            OnSave = new DelegateCommand(onSave, CanClickButtons);
            OnCancel = new DelegateCommand(onCancel, CanClickButtons);
        }

        public ICommand OnSave { get; private set; }
        public ICommand OnCancel { get; private set; }

        public void onSave()
        {
            List<TeamDetailEventWizard> ListToCheck = new List<TeamDetailEventWizard>();
            // When editing, the team's original number is removed from the list, so saving without
            // changing the number is not counted as a duplicate; an add checks against the whole
            // list.
            if (IsTeamEdit)
            {
                ListToCheck = FullTeamList.Where(a => a.TeamNumber != OriginalSelectedTeam.TeamNumber).ToList();
            }
            else
            {
                ListToCheck = FullTeamList;
            }

            // Duplicate check runs first; the message names the first existing team that has the
            // entered number.
            if (ListToCheck.Count(a => a.TeamNumber == TeamNumber) > 0)
            {
                messageBox.ShowMessage("Invalid Team Number", $"Team number {TeamNumber} already exists for \"{ListToCheck.First(a => a.TeamNumber == TeamNumber).TeamName}\". Select a new unique team number.", MessageBoxButton.OK);
                return;
            }
            // For an add the second clause is always true, so any number outside 1..9984 is
            // rejected. For an edit the second clause holds only for numbers up to 9984, so only
            // numbers below 1 are rejected: editing with 10001 passes, adding 10001 fails, and 0
            // fails in both modes.
            if ((TeamNumber > 9984 || TeamNumber < 1) && (TeamNumber <= 9984 || !IsTeamEdit))
            {
                messageBox.ShowMessage("Invalid Team Number", $"Team number {TeamNumber} is outside the range of 1 to 9984 (inclusively). Select a team number within this range.", MessageBoxButton.OK);
                return;
            }
            // A blank (null) rookie year is accepted; otherwise it must lie from 1992 to the
            // current year inclusive, so 1991 or next year is rejected.
            if (RookieYear != null && (RookieYear < 1992 || RookieYear > DateTime.Now.Year))
            {
                messageBox.ShowMessage("Invalid Rookie Year", $"Rookie Year must be between 1992 and {DateTime.Now.Year}.", MessageBoxButton.OK);
                return;
            }
            // Both the short and the long name are required; whitespace-only names still pass,
            // because IsNullOrEmpty does not trim.
            if (String.IsNullOrEmpty(TeamNameShort) || String.IsNullOrEmpty(TeamNameLong))
            {
                messageBox.ShowMessage("No Team Name", "The team must have a name.", MessageBoxButton.OK);
                return;
            }

            if (!IsTeamEdit)
            {
                // Location is City + ", " + State + " " + Country, so parts A, B and C give "A, B
                // C"; a null part concatenates as empty text.
                TeamDetailEventWizard Team = new TeamDetailEventWizard { RALVIDORTeamId = RALVIDORTeamId, TeamNumber = TeamNumber, TeamName = TeamNameShort, TeamNameLong = TeamNameLong, RookieYear = RookieYear, Location = City + ", " + State + " " + Country, City = City, State = State, Country = Country };
                service.AddNewTeam(Team);


                // Reloads VM's list so the newly added team appears.
                VM.loadTeamList();
            }
            else
            {
                // The team number comes from OriginalSelectedTeam rather than from the edited
                // TeamNumber, so an edit keeps the team's existing number.
                TeamDetailEventWizard NewEditTeam = new TeamDetailEventWizard { RALVIDORTeamId = RALVIDORTeamId, TeamNumber = OriginalSelectedTeam.TeamNumber, TeamName = TeamNameShort, TeamNameLong = TeamNameLong, RookieYear = RookieYear, Location = City + ", " + State + " " + Country, City = City, State = State, Country = Country };
                // Rebuilds the pre-edit state as a contract object so the service receives the old
                // and new details together; only this copy carries TeamWasAddedFromUI.
                TeamDetailEventWizard OriginalSelectedTeamDetail = new TeamDetailEventWizard { RALVIDORTeamId = OriginalSelectedTeam.RALVIDORTeamId, TeamNumber = OriginalSelectedTeam.TeamNumber, TeamName = OriginalSelectedTeam.TeamName, TeamNameLong = OriginalSelectedTeam.TeamNameLong, RookieYear = OriginalSelectedTeam.RookieYear, Location = OriginalSelectedTeam.City + ", " + OriginalSelectedTeam.State + " " + OriginalSelectedTeam.Country, City = OriginalSelectedTeam.City, State = OriginalSelectedTeam.State, Country = OriginalSelectedTeam.Country, TeamWasAddedFromUI = OriginalSelectedTeam.TeamWasAddedFromUI };

                service.EditExistingTeam(OriginalSelectedTeamDetail, NewEditTeam);

                // Only fields that differ are copied onto the selected row, so the list is updated
                // in place without the reload the add path does.
                if (OriginalSelectedTeam.TeamNumber != NewEditTeam.TeamNumber)
                {
                    VM.SelectedTeam.TeamNumber = NewEditTeam.TeamNumber;
                }
                if (OriginalSelectedTeam.TeamName != NewEditTeam.TeamName)
                {
                    VM.SelectedTeam.TeamName = NewEditTeam.TeamName;
                }
                if (OriginalSelectedTeam.TeamNameLong != NewEditTeam.TeamNameLong)
                {
                    VM.SelectedTeam.TeamNameLong = NewEditTeam.TeamNameLong;
                }
                if (OriginalSelectedTeam.RookieYear != NewEditTeam.RookieYear)
                {
                    VM.SelectedTeam.RookieYear = NewEditTeam.RookieYear;
                }
                if (OriginalSelectedTeam.Location != NewEditTeam.Location)
                {
                    VM.SelectedTeam.Location = NewEditTeam.Location;
                }
                if (OriginalSelectedTeam.City != NewEditTeam.City)
                {
                    VM.SelectedTeam.City = NewEditTeam.City;
                }
                if (OriginalSelectedTeam.State != NewEditTeam.State)
                {
                    VM.SelectedTeam.State = NewEditTeam.State;
                }
                if (OriginalSelectedTeam.Country != NewEditTeam.Country)
                {
                    VM.SelectedTeam.Country = NewEditTeam.Country;
                }
            }
            
            // Reached only after a successful add or edit, since every validation failure returned
            // earlier.
            onCloseEditWindow();
        }

        /// <summary>
        /// Closes without validating or saving anything.
        /// </summary>
        public void onCancel()
        {
            onCloseEditWindow();
        }

        public void onCloseEditWindow()
        {

            // Removes each active view from the modal region, then clears ShowModal;
            // Application.Current.MainWindow must implement IShellView or the cast throws.
            var region = regionManager.Regions["MainModalRegion"];
            foreach (var view in regionManager.Regions["MainModalRegion"].ActiveViews)
            {
                region.Remove(view);
            }
            ((IShellView)Application.Current.MainWindow).ShowModal = false;
        }

        private bool CanClickButtons()
        {
            return true;
        }
    }

}
