// Stand-in for MvvmLightLibs' GalaSoft.MvvmLight.Command.RelayCommand: an ICommand over an Action.
using System;
using System.Windows.Input;

namespace GalaSoft.MvvmLight.Command
{
    /// <summary>
    /// Takes only an Action; MvvmLight's RelayCommand also has constructors that take a canExecute
    /// function.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;

        public RelayCommand(Action execute)
        {
            if (execute == null) throw new ArgumentNullException("execute");
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }
}
