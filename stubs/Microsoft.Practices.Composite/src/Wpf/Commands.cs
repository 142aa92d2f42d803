// Stand-in for Microsoft.Practices.Composite.Wpf.Commands (Composite Application Library for WPF): a delegate
// command that can be marked active, and a composite command that runs every registered command.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Wpf.Commands
{
    internal interface IActiveCommand { bool IsActive { get; } }

    public class DelegateCommand<T> : ICommand, IActiveCommand
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>Whether the command is active; a composite command runs only active commands.</summary>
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

        private IEnumerable<ICommand> ActiveCommands
        {
            get { return commands.Where(c => !(c is IActiveCommand d) || d.IsActive); }
        }

        public bool CanExecute(object parameter)
        {
            return ActiveCommands.Any() && ActiveCommands.All(c => c.CanExecute(parameter));
        }

        public void Execute(object parameter)
        {
            foreach (ICommand command in ActiveCommands.ToList()) command.Execute(parameter);
        }
    }
}
