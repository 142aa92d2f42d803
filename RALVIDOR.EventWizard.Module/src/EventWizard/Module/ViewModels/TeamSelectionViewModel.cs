/*
 * Backs the team selection step of the event wizard. It loads every team from the data service
 * into row view models and shows them through a filtered collection view. From there the user can
 * mark teams as competing, import a participant list, or create and edit teams in a shared modal
 * dialog. It also clears, generates or exports WPA keys through the controller. The ShowTeams and
 * TeamNumberFilter values drive the view's filters, and FieldType gates the key and checkbox
 * commands. The view has rows and a non-zero count only after loadTeamList or another assignment
 * to AllTeamsSource.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Constants;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.Infrastructure;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
	public class TeamSelectionViewModel : BindableBase
	{
		private IEventWizardController controller;
		private ISystemBaseDataService systemService;
		private IEventWizardDataService service;
		private IRegionManager regionManager;
		private IMessageBoxService messageBox;
		private IPromptBoxService promptBox;
		private ILogger logger;
		private ILifetimeScope parentScope;

		/// <summary>
		/// Row bound to the list selection; null when nothing is selected, and CanEditTeam then
		/// keeps the edit command disabled.
		/// </summary>
		private TeamSelectionTeamViewModel selectedTeam;
		private TeamSelectionShowTeamsType teamsToDisplayMode;

		private RALVIDOR.Common.Base.Enums.FieldTypes fieldType;
		private string teamNumberFilter;
		private string importFilePath;

		private DelegateCommand onShowTeamsChangedCommand;
		private DelegateCommand onClearAllKeysCommand;
		private DelegateCommand onGenerateMissingKeysCommand;
		private DelegateCommand onExportKeysCommand;
		private DelegateCommand onEditTeamsCommand;
		private DelegateCommand onImportBrowseCommand;
		private DelegateCommand onImportTeamsCommand;
		private DelegateCommand onCreateTeamCommand;
		private DelegateCommand<object> isActiveCheckedCommand;
		private DelegateCommand<object> isActiveUncheckedCommand;
		/// <summary>
		/// Rows behind the collection view. Null until AllTeamsSource is assigned, and
		/// CompetingTeamCount treats null as zero rows.
		/// </summary>
		private ObservableCollection<TeamSelectionTeamViewModel> allTeamsSource;
		/// <summary>
		/// Starts at -1, the value WPF selectors use for no selected item.
		/// </summary>
		private int selectedIndex = -1;

		/// <summary>
		/// Write-only. Assigning a new collection rebinds the view source, which builds a new view
		/// that reruns both filters. It then notifies the bound list and the count.
		/// </summary>
		public ObservableCollection<TeamSelectionTeamViewModel> AllTeamsSource
		{
			set
			{
				allTeamsSource = value;
				cvs.Source = allTeamsSource;
				OnPropertyChanged(nameof(AllTeams));
				OnPropertyChanged(nameof(CompetingTeamCount));
			}
		}
		//CollectionView
		private CollectionViewSource cvs = new CollectionViewSource();

		public TeamSelectionViewModel(IEventWizardController controllerParam, ISystemBaseDataService systemServiceParam, IEventWizardDataService serviceParam, IRegionManager regionManagerParam, IMessageBoxService messageBoxParam,
			IPromptBoxService promptBoxParam, ILogger<TeamSelectionViewModel> loggerParam, ILifetimeScope scopeParam)
		{
			parentScope = scopeParam;
			controller = controllerParam;
			systemService = systemServiceParam;
			service = serviceParam;
			regionManager = regionManagerParam;
			messageBox = messageBoxParam;
			promptBox = promptBoxParam;
			logger = loggerParam;

			// Commands built with a can-execute delegate stay disabled while it returns false;
			// those checks are in the private methods at the end of the class.
			onShowTeamsChangedCommand = new DelegateCommand(onShowTeamsChanged);
			onClearAllKeysCommand = new DelegateCommand(onClearAllKeys, CanDoWpaActivities);
			onGenerateMissingKeysCommand = new DelegateCommand(onGenerateMissingKeys, CanDoWpaActivities);
			onExportKeysCommand = new DelegateCommand(onExportKeys);
			onImportTeamsCommand = new DelegateCommand(onImportTeams, CanImportTeams);
			onImportBrowseCommand = new DelegateCommand(onImportBrowse, CanImportTeams);
			onEditTeamsCommand = new DelegateCommand(onEditTeam, CanEditTeam);
			onCreateTeamCommand = new DelegateCommand(onCreateTeam, CanCreateTeams);
			isActiveCheckedCommand = new DelegateCommand<object>(onActiveChecked, canActiveCheckOrUncheck);
			isActiveUncheckedCommand = new DelegateCommand<object>(onActiveUnchecked, canActiveCheckOrUncheck);
			// Both handlers run on the same FilterEventArgs in subscription order.
			// FilterByTeamNumber therefore sees the status result in e.Accepted and can only
			// narrow it. With the order swapped, the status filter would overwrite a rejection
			// made by the number filter.
			cvs.Filter += FilterByTeamStatus;
			cvs.Filter += FilterByTeamNumber;
		}

		#region Presentation Properties

		/// <summary>
		/// Calling Refresh on this view reruns both filter handlers over every row.
		/// </summary>
		public ICollectionView AllTeams
		{
			get { return cvs.View; }
		}

		/// <summary>
		/// With ShowTeams set to All, every row passes; any other mode keeps only rows whose
		/// IsActive is true.
		/// </summary>
		private void FilterByTeamStatus(object sender, FilterEventArgs e)
		{
			if (ShowTeams == TeamSelectionShowTeamsType.All)
			{
				e.Accepted = true;
				return;
			}

			var team = (TeamSelectionTeamViewModel)e.Item;
			e.Accepted = team.IsActive;
		}

		/// <summary>
		/// Prefix match on the decimal team number: a filter of 12 keeps teams 12, 120 and 1234 but
		/// drops 312. A null or empty filter leaves the status result unchanged.
		/// </summary>
		private void FilterByTeamNumber(object sender, FilterEventArgs e)
		{
			if (!string.IsNullOrEmpty(TeamNumberFilter))
			{
				if (e.Accepted)
				{
					var team = (TeamSelectionTeamViewModel)e.Item;
					if (!team.TeamNumber.ToString().StartsWith(TeamNumberFilter))
					{
						e.Accepted = false;
					}
				}
			}
		}

		#endregion

		#region Commands

		public ICommand OnShowTeamsChanged
		{
			get { return onShowTeamsChangedCommand; }
		}

		public ICommand OnClearAllKeys
		{
			get { return onClearAllKeysCommand; }
		}

		public ICommand OnGenerateMissingKeys
		{
			get { return onGenerateMissingKeysCommand; }
		}

		public ICommand OnExportKeys
		{
			get { return onExportKeysCommand; }
		}

		public ICommand OnEditTeam
		{
			get { return onEditTeamsCommand; }
		}

		public ICommand OnImportBrowse
		{
			get { return onImportBrowseCommand; }
		}

		public ICommand OnImportTeams
		{
			get { return onImportTeamsCommand; }
		}

		public ICommand OnCreateTeam
		{
			get { return onCreateTeamCommand; }
		}

		public ICommand IsActiveChecked
		{
			get { return isActiveCheckedCommand; }
		}

		public ICommand IsActiveUnchecked
		{
			get { return isActiveUncheckedCommand; }
		}

		#endregion

		#region Interface Methods

		/// <summary>
		/// Builds new row objects from GetAllTeams(false) on each call rather than updating rows in
		/// place. An empty team list gives an empty view and a count of zero.
		/// </summary>
		public void loadTeamList()
		{
			var allTeamsCollection = new ObservableCollection<TeamSelectionTeamViewModel>();
			var teamList = service.GetAllTeams(false);

			foreach (var item in teamList)
			{
				var teamVm = new TeamSelectionTeamViewModel(item);
				allTeamsCollection.Add(teamVm);
			}
			this.AllTeamsSource = allTeamsCollection;
		}

		#endregion

		#region Event Methods

		/// <summary>
		/// The parameter must be the row view model from the checkbox. The participant flag is
		/// written through the service, and the count is then recomputed from the rows' IsActive
		/// values.
		/// </summary>
		private void onActiveChecked(object param)
		{
			var selectedTeam = (TeamSelectionTeamViewModel)param;
			service.UpdateEventParticipant(selectedTeam.RALVIDORTeamId, true);
			OnPropertyChanged(nameof(CompetingTeamCount));
		}

		private void onActiveUnchecked(object param)
		{
			var selectedTeam = (TeamSelectionTeamViewModel)param;
			service.UpdateEventParticipant(selectedTeam.RALVIDORTeamId, false);
			OnPropertyChanged(nameof(CompetingTeamCount));
		}

		/// <summary>
		/// Rebuilds the filtered view. The key commands also call it after the controller changes
		/// keys.
		/// </summary>
		public void onShowTeamsChanged()
		{
			AllTeams.Refresh();
		}

		/// <summary>
		/// The restricted-access prompt comes first, and only when it passes is the user asked to
		/// confirm. Failing the prompt shows an error and changes nothing.
		/// </summary>
		public void onClearAllKeys()
		{
			if (!promptBox.Prompt(PromptBoxTypes.FTARestricted, true))
			{
				messageBox.ShowError("Elevated Access Required", new RALVIDORException("Unauthorized"));
				return;
			}

			if (messageBox.ShowAreYouSure("Are you sure you would like to clear all WPA Keys from the currently active event?"))
			{
				controller.OnClearWPAKeys();
				onShowTeamsChanged();
			}
		}

		/// <summary>
		/// Asks for no confirmation or access prompt: the controller fills in the missing keys and
		/// the view is rebuilt.
		/// </summary>
		public void onGenerateMissingKeys()
		{
			controller.OnGenerateWPAKeys();
			onShowTeamsChanged();
		}

		/// <summary>
		/// Opens the shared TeamEditDo modal for a new team. The view is looked up in
		/// MainModalRegion by its full type name and reused if found. Otherwise it is resolved from
		/// the controller's child scope and added under that name, so later calls reuse it. The
		/// dialog gets a fresh Guid, an editable team number and fixed default text, and IsTeamEdit
		/// false marks this as a create.
		/// </summary>
		public void onCreateTeam()
		{
			//pop up edit dialog for all the properties - set it to nothing but this new guid
			IRegion modalRegion = regionManager.Regions["MainModalRegion"];

			var tedView = (FrameworkElement)modalRegion.GetView(typeof(Views.TeamEditDo).FullName);

			((IShellView)System.Windows.Application.Current.MainWindow).ShowModal = true;

			// view has not been created, so do it now!
			if (tedView == null)
			{
				tedView = controller.ChildScope.Resolve<Views.TeamEditDo>();
				modalRegion.Add(tedView, typeof(Views.TeamEditDo).FullName);
			}
			var tedViewModel = (TeamEditDoViewModel)tedView.DataContext;

			tedViewModel.VM = this;
			tedViewModel.TeamNumberEditEnabled = true;
			tedViewModel.RALVIDORTeamId = Guid.NewGuid();
			tedViewModel.TeamNumber = 9984;
			tedViewModel.TeamNameShort = "Short Team Name";
			tedViewModel.TeamNameLong = "Long Team Name";
			tedViewModel.City = "City";
			tedViewModel.State = "State/Prov";
			tedViewModel.Country = "Country";
			tedViewModel.RookieYear = DateTime.Now.Year;
			tedViewModel.WasAddedFromUi = true;
			tedViewModel.IsTeamEdit = false;
			// A fresh team list is fetched on every open, so the dialog sees teams added since the
			// last time it was shown.
			tedViewModel.FullTeamList = service.GetAllTeams(false);

			//Show the view
			regionManager.Regions["MainModalRegion"].Activate(tedView);
		}

		/// <summary>
		/// Uses the same modal as onCreateTeam, but fills it from SelectedTeam, locks the team
		/// number and sets IsTeamEdit to true. Without a selected row it warns and opens nothing.
		/// </summary>
		public void onEditTeam()
		{
			if (SelectedTeam == null)
			{
				messageBox.ShowWarning("You must select a team in order to edit it.", MessageBoxButton.OK);
				return;
			}

			//pop up edit dialog for all the properties - fill out according to the model
			IRegion modalRegion = regionManager.Regions["MainModalRegion"];

			var tedView = (FrameworkElement)modalRegion.GetView(typeof(Views.TeamEditDo).FullName);

			((IShellView)System.Windows.Application.Current.MainWindow).ShowModal = true;

			// view has not been created, so do it now!
			if (tedView == null)
			{
				tedView = controller.ChildScope.Resolve<Views.TeamEditDo>();
				modalRegion.Add(tedView, typeof(Views.TeamEditDo).FullName);
			}
			var tedViewModel = (TeamEditDoViewModel)tedView.DataContext;

			tedViewModel.VM = this;
			tedViewModel.TeamNumberEditEnabled = false;
			tedViewModel.RALVIDORTeamId = SelectedTeam.RALVIDORTeamId;
			tedViewModel.TeamNumber = SelectedTeam.TeamNumber;
			tedViewModel.TeamNameShort = SelectedTeam.TeamName;
			tedViewModel.TeamNameLong = SelectedTeam.TeamNameLong;
			tedViewModel.City = SelectedTeam.City;
			tedViewModel.State = SelectedTeam.State;
			tedViewModel.Country = SelectedTeam.Country;
			tedViewModel.RookieYear = SelectedTeam.RookieYear;
			tedViewModel.WasAddedFromUi = SelectedTeam.TeamWasAddedFromUI;
			tedViewModel.IsTeamEdit = true;
			tedViewModel.FullTeamList = service.GetAllTeams(false);
			// Passes the unedited row to the dialog alongside the copied values.
			tedViewModel.OriginalSelectedTeam = SelectedTeam;

			//Show the view
			regionManager.Regions["MainModalRegion"].Activate(tedView);
		}

		/// <summary>
		/// ImportFilePath changes only when the user confirms a file; cancelling keeps the previous
		/// path.
		/// </summary>
		public void onImportBrowse()
		{
			string old = ImportFilePath;
			OpenFileDialog dlg = new OpenFileDialog()
			{
				DefaultExt = ".txt",
				Title = "Import Team List in CSV or One-per-line",
				Filter = "RALVIDOR Import Files|*.txt;*.csv"
			};

			var result = dlg.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				ImportFilePath = dlg.FileName;
				return;
			}
			ImportFilePath = old;
		}

		/// <summary>
		/// Reads the whole file before changing anything. Every comma-separated or one-per-line
		/// number must parse and match a known team; otherwise an error is shown and participants
		/// stay as they were. Only after the user confirms are participants replaced, the path
		/// emptied and the rows reloaded.
		/// </summary>
		public void onImportTeams()
		{
			if (string.IsNullOrEmpty(ImportFilePath))
			{
				messageBox.ShowMessage("Specify File", "You must specify a file above before importing. It can be comma separate team numbers (csv) or one per line (txt).", MessageBoxButton.OK);
				return;
			}

			var teamList = service.GetAllTeams(false);
			var teamIdList = new List<Guid>();

			try
			{
				using (StreamReader sr = new StreamReader(importFilePath))
				{
					// Example: "101,102\r\n\r\n205\n" trims and splits into three lines. The
					// middle line becomes a single space and is skipped, so ids are collected for
					// teams 101, 102 and 205.
					string[] lines = sr.ReadToEnd().Trim().Split('\n');
					foreach (var line in lines)
					{
						var commaSplit = line.Replace('\r', ' ').Replace('\n', ' ').Split(',');
						foreach (var numString in commaSplit)
						{
							int teamNumber;
							if (string.IsNullOrEmpty(numString.Trim()))
							{
								continue;
							}
							// int.TryParse accepts surrounding whitespace, so " 205" parses. Text
							// such as 205a, or a number beyond the Int32 range, fails and stops
							// the import.
							if (!Int32.TryParse(numString, out teamNumber))
							{
								messageBox.ShowError("One or more of the teams in the file could not be read, or does not exist. The file will not be processed.",
									new RALVIDORException("Unable to continue"));
								return;
							}

							var team = teamList.SingleOrDefault(x => x.TeamNumber.Equals(teamNumber));
							if (team == null)
							{
								messageBox.ShowError("One or more of the teams in the file could not be read, or does not exist. The file will not be processed.",
									new RALVIDORException("Unable to continue"));
								return;
							}

							// A number listed twice adds the same id twice, so the count shown in
							// the confirmation includes repeats.
							teamIdList.Add(team.RALVIDORTeamId);
						}
					}
				}
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				// Only IO and access errors are handled here. The handler logs the error and stops
				// with participants untouched.
				logger.LogError(ex, "Unable to read import file");
				messageBox.ShowError("The import file could not be read. The file will not be processed.",
					new RALVIDORException("Unable to continue"));
				return;
			}

			if (!messageBox.ShowAreYouSure($"Found {teamIdList.Count} teams in file. Replace all participating teams with the ones in this file?"))
			{
				return;
			}

			// Existing participants are cleared before the listed teams are marked, so any team
			// absent from the file stops competing.
			service.ClearEventParticipants();
			foreach (var guid in teamIdList)
			{
				service.UpdateEventParticipant(guid, true);
			}

			ImportFilePath = null;
			loadTeamList();
		}

		/// <summary>
		/// Export runs only when every competing team already has a WPA key. The user then
		/// confirms, passes the restricted-access prompt, and picks a file whose default name is
		/// the active event code plus .Keys.csv. Backing out of any step exits without exporting,
		/// and an exception from the controller is logged and shown.
		/// </summary>
		public void onExportKeys()
		{
			//Check for 100% coverage of WPA keys
			if (service.VerifyAllCompetingTeamsHaveWpaKeys())
			{
				if (!messageBox.ShowAreYouSure("The export process should only be used if the Kiosk auto-download process has failed.Are you sure you want to continue?"))
				{
					return;
				}

				if (!promptBox.Prompt(PromptBoxTypes.FTARestricted, true))
				{
					messageBox.ShowError("Elevated Access Required", new RALVIDORException("Unauthorized"));
					return;
				}

				//active event "code"
				string eventConst = systemService.CurrentlyActiveEventCode;

				//present a save dialog and export to a file
				SaveFileDialog sd = new SaveFileDialog();
				sd.Title = "Save Exported Keys";

				sd.Filter = "csv files (*.csv)|*.csv";
				sd.FileName = eventConst + ".Keys.csv";

				var result = sd.ShowDialog();
				// Only Cancel exits here; any other dialog result goes on to the export.
				if (result == System.Windows.Forms.DialogResult.Cancel)
				{
					return;
				}
				try
				{
					controller.OnExportWPAKeys(sd.FileName);
				}
				catch (Exception ex)
				{
					logger.LogError(ex, "Unable to export keys");
					messageBox.ShowError("The keys could not be exported to the selected file.",
						new RALVIDORException("Unable to continue"));
				}
			}
			else
			{
				messageBox.ShowWarning("Not all competing teams have been assigned WPA Keys", MessageBoxButton.OK);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Counts rows with IsActive true and formats the result, so three active rows give "(3
		/// teams)". Before any source is set it reads "(0 teams)".
		/// </summary>
		public string CompetingTeamCount
		{
			get
			{
				int count = 0;
				if (allTeamsSource != null)
				{
					count = allTeamsSource.Where(x => x.IsActive).Count();
				}
				return string.Format("({0} teams)", count);
			}
		}

		public TeamSelectionTeamViewModel SelectedTeam
		{
			get { return selectedTeam; }
			set
			{
				// SetProperty notifies only when the value differs, but the edit command's
				// can-execute is re-raised on every set.
				this.SetProperty(ref selectedTeam, value);
				//Needed for the Edit MenuItem to be disabled if the control is not ready to allow editing
				((DelegateCommand)OnEditTeam).RaiseCanExecuteChanged();
			}
		}

		public RALVIDOR.Common.Base.Enums.FieldTypes FieldType
		{
			get { return fieldType; }
			set
			{
				this.SetProperty(ref fieldType, value);
				//raise can execute changed for all of my commands for WPA Keys and Active Team checkbox
				onClearAllKeysCommand.RaiseCanExecuteChanged();
				onGenerateMissingKeysCommand.RaiseCanExecuteChanged();
				onExportKeysCommand.RaiseCanExecuteChanged();
				isActiveCheckedCommand.RaiseCanExecuteChanged();
				isActiveUncheckedCommand.RaiseCanExecuteChanged();
			}
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set { this.SetProperty(ref selectedIndex, value); }
		}

		public string TeamNumberFilter
		{
			get { return teamNumberFilter; }
			set
			{
				// Each assignment re-filters the view immediately.
				this.SetProperty(ref teamNumberFilter, value);
				AllTeams.Refresh();
			}
		}

		/// <summary>
		/// Setting this does not re-filter by itself; the view changes when OnShowTeamsChanged runs
		/// or another Refresh happens.
		/// </summary>
		public TeamSelectionShowTeamsType ShowTeams
		{
			get { return teamsToDisplayMode; }
			set { this.SetProperty(ref teamsToDisplayMode, value); }
		}

		public string ImportFilePath
		{
			get { return importFilePath; }
			set { this.SetProperty(ref importFilePath, value); }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Key actions are enabled only for the Primary field type. FieldType re-raises
		/// can-execute so buttons update when it changes.
		/// </summary>
		private bool CanDoWpaActivities()
		{
			if (FieldType == RALVIDOR.Common.Base.Enums.FieldTypes.Primary)
				return true;

			return false;
		}

		private bool CanCreateTeams()
		{
			// Creating teams is allowed only for off-season events.
			return systemService.CurrentlyActiveTournamentType == TournamentType.OffSeason;
		}

		private bool CanImportTeams()
		{
			// Importing and browsing are allowed only for off-season events, with or without Azure sync.
			return systemService.CurrentlyActiveTournamentType == TournamentType.OffSeason ||
				systemService.CurrentlyActiveTournamentType == TournamentType.OffSeasonWithAzureSync;
		}

		private bool CanEditTeam()
		{
			// Editing needs a selected row that was added from the UI; other teams keep the edit
			// command disabled.
			return SelectedTeam != null && SelectedTeam.TeamWasAddedFromUI;
		}

		/// <summary>
		/// The competing checkboxes follow the same Primary field rule as the key actions.
		/// </summary>
		private bool canActiveCheckOrUncheck(object param)
		{
			if (FieldType == RALVIDOR.Common.Base.Enums.FieldTypes.Primary)
				return true;

			return false;
		}

		#endregion
	}
}
