using RALVIDOR.Contract.Interfaces;
using Prism;
using Prism.Ioc;
using Prism.Mvvm;

namespace RALVIDOR.EventManager.Shell
{
    /// <summary>
    /// This view holds all of the modules such as match, event wizard, team list, etc.
    /// It acts as the primary RALVIDOR window if no seperate windows are needed.
    /// </summary>
    class ShellViewModel : BindableBase
    {
        private IEventManagerShellController shellController;

        public ShellViewModel(IEventManagerShellController shellControllerParam)
        {
            this.shellController = shellControllerParam;
        }

        /// <summary>
        /// The toolbar (MainToolBarRegion) binds its buttons to this controller's commands.
        /// </summary>
        public IEventManagerShellController Controller => shellController;

        /// <summary>
        /// The title is fixed and has no setter, so it never raises a property change and the bound
        /// title never updates.
        /// </summary>
        public string Title
        {
            get { return "Off-Season Field Management System"; }
        }
    }
}
