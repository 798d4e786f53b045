/*
 * Minimal ICommand that forwards Execute and CanExecute to delegates. The parameterless-action
 * constructors wrap their actions to ignore the command parameter. The generic subclass casts the
 * parameter to T and can always execute. CanExecuteChanged fires only when RaiseCanExecuteChanged
 * is called.
 */
using System;
using System.Windows.Input;

namespace JalriMex.CustomExpression.Kernels
{
    /// <summary>
    /// 委托命令
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        /// <summary>
        /// Without a predicate the command can always execute.
        /// </summary>
        public DelegateCommand(Action execute)
            : this(execute, () => true)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : this(o => execute(), o => canExecute())
        {
        }

        /// <summary>
        /// This constructor is protected, so only subclasses can supply delegates that use the
        /// parameter.
        /// </summary>
        protected DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// 通知命令的可执行状态已改变
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // Copying the handler to a local first means a handler removed in between cannot cause
            // a null call.
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    /// <summary>
    /// 带参数的委托命令
    /// </summary>
    public class DelegateCommand<T> : DelegateCommand
    {
        /// <summary>
        /// The cast throws InvalidCastException for a parameter of the wrong type, and a null
        /// parameter with a value-type T also throws.
        /// </summary>
        public DelegateCommand(Action<T> execute)
            : base(o => execute((T)o), o => true)
        {
        }
    }
}
