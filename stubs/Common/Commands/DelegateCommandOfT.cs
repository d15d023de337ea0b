// Replaces part of the maker's shared framework: a command that runs a delegate with the command parameter.
using System;
using System.Windows.Input;

namespace Common.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public DelegateCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute((T) parameter);
        }
    }
}
