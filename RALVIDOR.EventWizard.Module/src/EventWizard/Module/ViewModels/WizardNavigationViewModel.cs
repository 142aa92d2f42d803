/*
 * Drives the wizard's step navigator. The step list comes from the step controller, the starting
 * index from the controller, and the instructions shown belong to the selected step. Previous and
 * Next move the index within the list, and every index change re-evaluates both commands. When the
 * bound list reports a selection change, the handler shows busy indicators, activates the chosen
 * step's view and then clears the indicators.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.Infrastructure;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
	public class WizardNavigationViewModel : BindableBase
	{
		private LinkedList<WizardInfo> wizardSteps;
		private IEventWizardController controller;
		private IEventWizardStepController stepController;
		private IMessageBoxService messageBox;
		private ILogger logger;
		private readonly DelegateCommand nextCommand;
		private readonly DelegateCommand previousCommand;

		private string currentStepWizardInstructions;
		private int navigationSelectedIndex;

		public WizardNavigationViewModel(IEventWizardController controllerParam, IEventWizardStepController stepControllerParam, IMessageBoxService messageBoxServiceParam, ILogger<WizardNavigationViewModel> loggerParam)
		{
			controller = controllerParam;
			stepController = stepControllerParam;
			messageBox = messageBoxServiceParam;
			logger = loggerParam;

			WizardSteps = stepController.InitializeWizardSteps();
			// The setter runs here before nextCommand and previousCommand are assigned, which is
			// why it uses null-conditional calls.
			NavigationSelectedIndex = controller.CurrentlySelectedStepIndex();
			// ElementAt walks the linked list to the index and throws if the index is outside the
			// step count.
			CurrentWizardInstructions = WizardSteps.ElementAt(NavigationSelectedIndex).Instructions;
			NavigationSelectionChangeCommand = new DelegateCommand<SelectionChangedEventArgs>(OnNavigationSelectionChange, CanNavigationSelectionChange);
			previousCommand = new DelegateCommand(OnPrevious, CanPrevious);
			nextCommand = new DelegateCommand(OnNext, CanNext);
		}

		public ICommand NavigationSelectionChangeCommand { get; private set; }

		public LinkedList<WizardInfo> WizardSteps
		{
			get { return wizardSteps; }
			set { SetProperty(ref wizardSteps, value); }
		}

		public string CurrentWizardInstructions
		{
			get { return currentStepWizardInstructions; }
			set { SetProperty(ref currentStepWizardInstructions, value); }
		}

		public int NavigationSelectedIndex
		{
			get { return navigationSelectedIndex; }
			set { SetProperty(ref navigationSelectedIndex, value);
				  nextCommand?.RaiseCanExecuteChanged();
				  previousCommand?.RaiseCanExecuteChanged();
			}
		}
		public ICommand PreviousCommand { get { return previousCommand; } }

		void OnPrevious()
		{
			NavigationSelectedIndex--;
		}

		bool CanPrevious()
		{
			return NavigationSelectedIndex > 0;
		}

		public ICommand NextCommand { get { return nextCommand; } }

		void OnNext()
		{
			NavigationSelectedIndex++;
		}

		/// <summary>
		/// With five steps the valid indexes are 0 to 4, so Next is disabled at 4 and Previous at
		/// 0.
		/// </summary>
		bool CanNext()
		{
			return NavigationSelectedIndex < WizardSteps.Count - 1;
		}

		void OnNavigationSelectionChange(SelectionChangedEventArgs param)
		{
			// Busy is raised on both the message box service and the shell window around the step
			// activation. The window cast requires the main window to implement IShellView.
			messageBox.ShowBusy(true);
			if (Application.Current.MainWindow != null)
			{
				((IShellView)Application.Current.MainWindow).ShowBusy = true;
			}
			if (param != null)
			{
				// Only the first added item is used, and the cast requires the list's items to be
				// WizardInfo.
				var stepInfo = (WizardInfo)param.AddedItems[0];
				CurrentWizardInstructions = stepInfo.Instructions;
				stepController.ActivateStepView(stepInfo.Step);
			}
			messageBox.ShowBusy(false);
			if (Application.Current.MainWindow != null)
			{
				((IShellView)Application.Current.MainWindow).ShowBusy = false;
			}
		}

		bool CanNavigationSelectionChange(SelectionChangedEventArgs param)
		{
			return true;
		}
	}
}
