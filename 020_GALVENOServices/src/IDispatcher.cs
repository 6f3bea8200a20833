/*
 * Declares part of the WPF Dispatcher's surface: posting or running delegates on the dispatcher
 * thread, checking thread access, and observing operation hooks.
 */
namespace GALVENO.Services
{
    using System;
    using System.Windows.Threading;

    public interface IDispatcher
    {
        DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] arg);
        void BeginInvoke(Delegate method, object arg);
        TResult Invoke<TResult>(Func<TResult> callback);
        DispatcherOperation BeginInvoke(Action method);
        event DispatcherHookEventHandler OperationPosted;
        event DispatcherHookEventHandler OperationAborted;
        event DispatcherHookEventHandler OperationCompleted;
        bool CheckAccess();
        void DoEvents();
    }
}
