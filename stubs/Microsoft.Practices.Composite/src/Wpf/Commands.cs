// Stand-in for Microsoft.Practices.Composite.Wpf.Commands (Composite Application Library for WPF): a delegate
// command, and a composite command that runs every command registered with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Wpf.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>Whether the command's view is the active one; set by its owner.</summary>
        public bool IsActive { get; set; }

        public bool CanExecute(object parameter)
        {
            return canExecuteMethod == null || canExecuteMethod((T)parameter);
        }

        public void Execute(object parameter)
        {
            executeMethod((T)parameter);
        }
    }

    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> commands = new List<ICommand>();

        public event EventHandler CanExecuteChanged;

        public void RegisterCommand(ICommand command)
        {
            commands.Add(command);
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter)
        {
            return commands.Count > 0 && commands.All(c => c.CanExecute(parameter));
        }

        public void Execute(object parameter)
        {
            foreach (ICommand command in commands.ToList()) command.Execute(parameter);
        }
    }
}
