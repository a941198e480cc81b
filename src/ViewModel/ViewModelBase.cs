using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace hc_browser_Settings2.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns false and raises nothing when the values are equal by object.Equals, including
        /// null against null.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName]string propertyName = null) {
            // 새로 받은 값이 다르면 갱신
            if (object.Equals(storage, value)) return false;
                storage = value;
            OnChanged(propertyName);
            // 값 갱신을 알림
            return true;
        }
        // 값 변경 시 호출할 코드들의 목록 선언
        private PropertyChangedEventHandler propertyChanged;

        // bridge to true event
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        // invoke events
        protected void OnChanged([CallerMemberName]string propertyName = null)
        {
            // The PropertyChangedEventArgs carries the caller's property name unless a name is
            // passed explicitly.
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }


    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields
        
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;
        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            if (execute == null)
                throw new ArgumentNullException(nameof(execute));

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members
        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameters)
        {
            return _canExecute == null ? true : _canExecute(parameters);
        }

        /// <summary>
        /// Hooked to CommandManager.RequerySuggested, so WPF re-runs CanExecute on input and focus
        /// changes without a manual raise.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Does not check CanExecute first. Callers that bypass WPF must check it themselves.
        /// </summary>
        public void Execute(object parameters)
        {
            _execute(parameters);
        }
        #endregion // ICommand Members
    }
}
