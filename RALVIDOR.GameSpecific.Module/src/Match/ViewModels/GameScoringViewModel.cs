/*
 * Passes the scoring view's load event on to the shared match controller. The view runs
 * LoadedCommand, which calls OnScoringViewModelLoaded. The class keeps no other state.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2022.Enums;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class GameScoringViewModel : BindableBase
    {
        IGameGenericMatchController gameController;
        ILogger logger;
        DelegateCommand loadedCommand;

        public GameScoringViewModel(IGameGenericMatchController gameControllerParam, ILogger<GameScoringViewModel> loggerParam)
        {
            logger = loggerParam;
            gameController = gameControllerParam;
            loadedCommand = new DelegateCommand(OnLoadedCommand);
        }

        public ICommand LoadedCommand { get { return loadedCommand; } }
        /// <summary>
        /// No guard tracks earlier calls, so each time the command runs the controller is notified
        /// again.
        /// </summary>
        private void OnLoadedCommand()
        {
            gameController.OnScoringViewModelLoaded();
        }
    }
}
