/*
 * Exposes the WPF application dispatcher through IDispatcher by forwarding hook events and invoke
 * calls to Application.Current.Dispatcher. The dispatcher is looked up again on every use rather
 * than captured once.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using GALVENO.Services;

namespace GALVENO.UI.Core
{
    public class CiDispatcher : IDispatcher
    {
        /// <summary>
        /// This requires a current Application; of the members below, only CheckAccess tolerates
        /// its absence.
        /// </summary>
        private static Dispatcher Dispatcher => Application.Current.Dispatcher;

        public event DispatcherHookEventHandler OperationPosted
        {
            add => Dispatcher.Hooks.OperationPosted += value;
            remove => Dispatcher.Hooks.OperationPosted -= value;
        }

        public event DispatcherHookEventHandler OperationAborted
        {
            add => Dispatcher.Hooks.OperationAborted += value;
            remove => Dispatcher.Hooks.OperationAborted -= value;
        }

        public event DispatcherHookEventHandler OperationCompleted
        {
            add => Dispatcher.Hooks.OperationCompleted += value;
            remove => Dispatcher.Hooks.OperationCompleted -= value;
        }

        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] arg)
        {
            return Dispatcher.BeginInvoke(method, priority, arg);
        }
        public void BeginInvoke(Delegate method, object arg)
        {
            Dispatcher.BeginInvoke(method, arg);
        }
        public TResult Invoke<TResult>(Func<TResult> callback)
        {
            return Dispatcher.Invoke<TResult>(callback);
        }

        public DispatcherOperation BeginInvoke(Action method)
        {
            // Queued at Background priority, so it runs after any pending input and rendering
            // work.
            return Dispatcher.BeginInvoke(method, DispatcherPriority.Background);
        }

        public bool CheckAccess()
        {
            // With no Application or no dispatcher, access is reported as granted.
            return Application.Current?.Dispatcher?.CheckAccess() ?? true;
        }

        public void DoEvents()
        {
            // Blocks until an empty delegate runs at Background priority, which happens only after
            // all queued operations of higher priority have been processed.
            Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
        }
    }
}
