using System;
using System.Diagnostics;
using System.Windows.Input;


namespace Rennetix.Base
{
    /// <summary>
    /// This class allows delegating the commanding logic to methods passed as parameters,
    /// and enables a View to bind commands to objects that are not part of the element tree.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public RelayCommand(Action<object> execute) : this(execute, null) { }

        /// <summary>
        /// Constructor
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Fails at construction rather than on first use.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always executable.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // WPF re-queries CanExecute when CommandManager suggests it. To force a re-check, call
            // CommandManager.InvalidateRequerySuggested.
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public void Execute(object parameter)
        {
            // CanExecute is not checked here; the caller is responsible for it.
            _execute(parameter);
        }

        #endregion // ICommand Members
    }
}
