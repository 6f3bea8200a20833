/*
 * A disposable thread handle that can be started, joined with a timeout, and aborted.
 */
namespace GALVENO.Services.Execution
{
    using System;

    public interface IThread : IDisposable
    {
        void Start();
        bool Join(TimeSpan timeSpan);
        void Abort();
    }
}
