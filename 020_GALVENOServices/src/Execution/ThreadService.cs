/*
 * Blocks the calling thread, or builds unstarted thread wrappers.
 */
namespace GALVENO.Services.Execution
{
    using System.Threading;

    public class ThreadService : IThreadService
    {
        public void Sleep(int interval)
        {
            System.Threading.Thread.Sleep(interval);
        }

        public IThread CreateThread(ThreadStart threadProcedure, string threadName, bool isBackground = true)
        {
            // Resolves to this namespace's own Thread wrapper, which is why Sleep names
            // System.Threading.Thread in full.
            return new Thread(threadProcedure, threadName, isBackground);
        }
    }
}
