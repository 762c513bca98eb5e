using System;
using System.Diagnostics;
using System.Windows.Input;

namespace SpaceNaviBitmapExTest.ViewModels.Base
{
    /// <summary>
    /// A generic command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        #region Fields

        readonly Action<T> mExecute;
        readonly Predicate<T> mCanExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<T> execute) : this(execute, null) { }

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            // execute is required; canExecute may be null.
            if (execute == null)
                throw new ArgumentNullException("execute");

            mExecute = execute;
            mCanExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        /// <summary>
        /// RequerySuggested is hooked only when a predicate exists; without one, CanExecute is
        /// always true and never needs rechecking.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (this.mCanExecute != null)
                    System.Windows.Input.CommandManager.RequerySuggested += value;
            }
            remove
            {
                if (this.mCanExecute != null)
                    System.Windows.Input.CommandManager.RequerySuggested -= value;
            }
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter) { return mCanExecute == null ? true : mCanExecute((T)parameter); }

        /// <summary>
        /// The parameter is cast to T, so a value of another type throws InvalidCastException; null
        /// passes only when T is a reference type.
        /// </summary>
        public void Execute(object parameter) { mExecute((T)parameter); }


        #endregion // ICommand Members
    }
}
