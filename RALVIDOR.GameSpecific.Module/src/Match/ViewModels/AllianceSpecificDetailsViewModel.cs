/*
 * Holds per-alliance detail state for a view, namely two motor on/off flags, and tells the shared
 * match controller when that view has loaded. The view runs LoadedCommand, and OnLoadedCommand
 * reads Alliance at that moment to choose the red or blue controller callback. Alliance must
 * therefore be set before the view loads, or the controller is not told. IsOffSeasonVersion is a
 * fixed flag for bindings.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class AllianceSpecificDetailsViewModel : BindableBase, IAllianceSpecificDetailsViewModel
    {
        #region Members

        AllianceType alliance;
        IGameGenericMatchController gameController;
        ILogger logger;
        DelegateCommand loadedCommand;
        #endregion

        #region Loading

        public ICommand LoadedCommand { get { return loadedCommand; } }

        public AllianceSpecificDetailsViewModel(IGameGenericMatchController gameControllerParam, ILogger<AllianceSpecificDetailsViewModel> loggerParam)
        {
            logger = loggerParam;
            gameController = gameControllerParam;
            loadedCommand = new DelegateCommand(OnLoadedCommand);                                              
        }

        private void OnLoadedCommand()
        {
            // Any Alliance value other than Red or Blue reaches default, and no controller method
            // is called.
            switch (Alliance)
            {
                case AllianceType.Red:
                    gameController.OnRedSpecificDetailsViewModelLoaded();
                    break;
                case AllianceType.Blue:
                    gameController.OnBlueSpecificDetailsViewModelLoaded();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The trace log is written on every assignment, even when SetProperty finds the value
        /// unchanged and raises no change notification.
        /// </summary>
        public AllianceType Alliance { get => alliance; set { logger.LogTrace("Alliance: {0}", value); SetProperty(ref alliance, value); } }

        #endregion

        bool lowMotorOn;
        public bool LowMotorOn
        {
            get { return lowMotorOn; }
            set 
            { 
                SetProperty(ref lowMotorOn, value);
            }
        }

        bool highMotorOn;
        public bool HighMotorOn
        {
            get { return highMotorOn; }
            set 
            {
                SetProperty(ref highMotorOn, value);
            }
        }

        public void Reset() 
        { 
        }

        /// <summary>
        /// This property has no setter and always returns true, so a binding never sees it change.
        /// </summary>
        public bool IsOffSeasonVersion { get { return true; } }

    }
}
