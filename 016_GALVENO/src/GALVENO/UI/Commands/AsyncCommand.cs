/*
 * Wraps a Task-returning delegate as a command, in a parameterless form and in a typed form taking
 * T. Both forms send every entry point into one ExecuteAsync, whether the call is the object-based
 * Execute used by bindings or a direct call. ExecuteAsync hands the delegate to the inherited
 * Execute helper. CanExecute reports false while InProcess is set and otherwise defers to the
 * optional predicate.
 */
using System;
using System.Threading.Tasks;

namespace GALVENO.UI.Commands
{
    /// <summary>
    /// Command running a Task-returning action; it cannot execute while a run is going on.
    /// </summary>
    public class AsyncCommand : AsyncCommandBase, IAsyncCommand
    {
        private readonly Func<bool> _canExecuteMethod;
        private readonly Func<Task> _executeMethod;

        public AsyncCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod = null)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException(nameof(executeMethod));
            }

            _canExecuteMethod = canExecuteMethod;
            _executeMethod = executeMethod;
        }

        public override void Execute(object parameter)
        {
            Execute();
        }

        public override bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        #region Implementation of IAsyncCommand

        /// <summary>
        /// async void: an exception from ExecuteAsync is raised on the calling synchronisation
        /// context.
        /// </summary>
        public async void Execute()
        {
            await ExecuteAsync();
        }

        public Task ExecuteAsync()
        {
            return Execute(_executeMethod, null, _executeMethod);
        }

        public bool CanExecute()
        {
            // Without a predicate the command is enabled whenever no run is in progress.
            return !InProcess && (_canExecuteMethod?.Invoke() ?? true);
        }

        #endregion
    }

    public class AsyncCommand<T> : AsyncCommandBase, IAsyncCommand<T>
    {
        private readonly Func<T, bool> _canExecuteMethod;
        private readonly Func<T, Task> _executeMethod;

        public AsyncCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod = null)
        {
            _canExecuteMethod = canExecuteMethod;
            _executeMethod = executeMethod;
        }

        public override void Execute(object parameter)
        {
            ExecuteImpl(parameter);
        }

        protected async void ExecuteImpl(object parameter)
        {
            await ExecuteAsync(Convert(parameter));
        }

        private static T Convert(object parameter)
        {
            // A null parameter becomes default(T), for example 0 for int. Any other value must
            // already be a T or the cast throws InvalidCastException, so CanExecute(object) can
            // throw as well.
            return parameter == null ? default(T) : (T)parameter;
        }

        public override bool CanExecute(object parameter)
        {
            return CanExecute(Convert(parameter));
        }

        #region Implementation of IAsyncCommand<in T>

        public async Task ExecuteAsync(T parameter)
        {
            // The lambda closes over parameter, which gives the helper a parameterless Func<Task>
            // while the delegate and the value are passed alongside it.
            await Execute(_executeMethod, parameter, () => _executeMethod(parameter));
        }

        public bool CanExecute(T parameter)
        {
            return !InProcess && (_canExecuteMethod?.Invoke(parameter) ?? true);
        }

        #endregion
    }
}
