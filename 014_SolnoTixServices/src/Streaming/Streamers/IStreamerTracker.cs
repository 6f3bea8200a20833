/*
 * Runnable that exposes a collection of streamers, with calls to start and stop them.
 */
using System.Collections.Generic;
using IxneDor.Interfaces;

namespace SolnoTix.Services.Streaming.Streamers
{
    public interface IStreamerTracker : IRunnable
    {
        void StopStreamers();
        void StartStreamers();
        IEnumerable<IStreamer> Streamers { get; }
    }
}
