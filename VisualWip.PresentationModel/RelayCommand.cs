namespace VisualWip.PresentationModel
{
    using System;
    using System.Diagnostics;
    using System.Windows.Input;

    /// <summary>
    /// Wraps delegates as an ICommand. Execute forwards to the required action, and CanExecute is
    /// true unless an optional predicate rejects the parameter.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Only the action is mandatory; a null predicate makes the command always executable.
            if (execute == null) throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Change notices come from CommandManager.RequerySuggested, so bound controls re-check
        /// CanExecute whenever WPF suggests a requery. Nothing is raised explicitly.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
