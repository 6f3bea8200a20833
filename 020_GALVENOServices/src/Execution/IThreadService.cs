/*
 * Sleeps the current thread and creates thread handles, which are background threads by default.
 */
namespace GALVENO.Services.Execution
{
    using System.Threading;

    public interface IThreadService
    {
        void Sleep(int interval);
        IThread CreateThread(ThreadStart threadProcedure, string threadName, bool isBackground = true);
    }
}
