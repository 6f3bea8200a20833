/*
 * Wraps a System.Threading.Thread behind IThread. The constructor creates the thread unstarted,
 * and each method forwards to it.
 */
namespace GALVENO.Services.Execution
{
    using System;

    public sealed class Thread : IThread
    {
        private System.Threading.Thread _thread;

        public Thread(
            System.Threading.ThreadStart threadProcedure,
            string threadName,
            bool isBackground)
        {
            _thread = new System.Threading.Thread(threadProcedure) { IsBackground = isBackground, Name = threadName };
        }

        public void Dispose()
        {
            // Only drops the reference and does not stop the thread; any later Start, Join or
            // Abort throws NullReferenceException.
            _thread = null;
        }

        public void Start()
        {
            _thread.Start();
        }

        public Boolean Join(TimeSpan timeSpan)
        {
            return _thread.Join(timeSpan);
        }

        public void Abort()
        {
            _thread.Abort();
        }
    }
}
