using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.Match.Module.ViewModels
{
    /// <summary>
    /// Playoff timeout menu: the operator picks the field or the alliance that calls the timeout.
    /// Start notes the alliance's timeout and starts it; both buttons close the modal region.
    /// </summary>
    public class TimeoutMenuViewModel : BindableBase
    {
        private IMatchController controller;
        private IRegionManager regionManager;
        private ObservableCollection<AllianceTimeoutStatus> allianceTimeoutStatuses = new ObservableCollection<AllianceTimeoutStatus>();
        private AllianceTimeoutStatus selectedAllianceTimeoutStatus;
        private DelegateCommand startTimeout;

        public TimeoutMenuViewModel(IMatchController controllerParam, IRegionManager regionManagerParam)
        {
            controller = controllerParam;
            regionManager = regionManagerParam;
            startTimeout = new DelegateCommand(onStartTimeout, () => SelectedAllianceTimeoutStatus != null);
            CancelCommand = new DelegateCommand(doClose);
        }

        public ObservableCollection<AllianceTimeoutStatus> AllianceTimeoutStatuses
        {
            get { return allianceTimeoutStatuses; }
            set { SetProperty(ref allianceTimeoutStatuses, value); }
        }

        public AllianceTimeoutStatus SelectedAllianceTimeoutStatus
        {
            get { return selectedAllianceTimeoutStatus; }
            set
            {
                SetProperty(ref selectedAllianceTimeoutStatus, value);
                startTimeout.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Set by the controller: true when the timeout was started without the audience display.
        /// </summary>
        public bool SkipPostToAudience { get; set; }

        public ICommand StartTimeoutCommand { get { return startTimeout; } }
        public ICommand CancelCommand { get; private set; }

        private void onStartTimeout()
        {
            // Number 0 is the field's own timeout, which belongs to no alliance.
            if (SelectedAllianceTimeoutStatus.Number != 0)
            {
                controller.InsertAllianceTimeoutNote(SelectedAllianceTimeoutStatus.Name);
            }
            controller.TimeoutStartOrCancelImp(SkipPostToAudience);
            doClose();
        }

        private void doClose()
        {
            var region = regionManager.Regions["MainModalRegion"];
            foreach (var view in region.ActiveViews.ToList())
            {
                region.Remove(view);
            }
            ((RALVIDOR.Infrastructure.IShellView)Application.Current.MainWindow).ShowModal = false;
        }
    }
}
