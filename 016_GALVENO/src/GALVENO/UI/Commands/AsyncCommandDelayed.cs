/*
 * Debounces a Task-returning action: every Execute call restarts a DispatcherTimer, and the action
 * runs only once the delay passes with no further call. The timer's Tick handler stops the timer,
 * then runs the action through the inherited Execute helper inside a one-slot semaphore so that
 * runs never overlap. Dispose stops the timer and detaches the handler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace GALVENO.UI.Commands
{
    public class AsyncCommandDelayed : AsyncCommandBase, IAsyncCommand, IDisposable
    {
        private readonly SemaphoreSlim _instanceLock = new SemaphoreSlim(1, 1);
        private const int DefaultCommandDelayMilliseconds = 300;
        private readonly Func<bool> _canExecuteMethod;
        private readonly Func<Task> _executeMethod;

        private readonly DispatcherTimer _timer;

        public AsyncCommandDelayed(Func<Task> executeMethod, Func<bool> canExecuteMethod = null, int? millisecondsDelay = DefaultCommandDelayMilliseconds)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException(nameof(executeMethod));
            }

            _executeMethod = executeMethod;
            // A null delay falls back to 300 ms. With the default, calls at 0 ms and 200 ms
            // produce a single run at about 500 ms.
            _timer = new DispatcherTimer {Interval = new TimeSpan(0, 0, 0, 0, millisecondsDelay ?? DefaultCommandDelayMilliseconds)};
            _timer.Tick += OnTimerTicked;
            _canExecuteMethod = canExecuteMethod;
        }

        #region Implementation of IAsyncCommand

        public override void Execute(object parameter)
        {
            PromoteToExecute();
        }

        public override bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        public Task ExecuteAsync()
        {
            PromoteToExecute();
            // Returns an already-completed task, because the action has only been scheduled at
            // this point, not run.
            return Task.FromResult(0);
        }

        public bool CanExecute()
        {
            // Unlike AsyncCommand, availability here depends only on the predicate and not on
            // whether a run is in progress.
            return _canExecuteMethod?.Invoke() ?? true;
        }

        public void Execute()
        {
            PromoteToExecute();
        }

        #endregion

        #region Implementation of IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Stop();
                _timer.Tick -= OnTimerTicked;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        private async void OnTimerTicked(object sender, EventArgs e)
        {
            // A DispatcherTimer keeps ticking until it is stopped, so stopping it first makes each
            // burst of calls yield a single run.
            _timer.Stop();
            await _instanceLock.WaitAsync();
            try
            {
                await Execute(_executeMethod, null, _executeMethod);
            }
            finally
            {
                _instanceLock.Release();
            }
        }

        private void PromoteToExecute()
        {
            _timer.Stop();
            _timer.Start();
        }
    }
}
