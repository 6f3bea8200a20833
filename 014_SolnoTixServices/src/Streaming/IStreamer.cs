/*
 * Lifecycle of one streaming connection. It starts against a server URL, subscribes its data
 * adapters, stops or restarts, and reports its status and closure through Closed. A Restart
 * overload takes a new URL and returns a bool.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Services.Streaming.Adapters;
using SolnoTix.Services.Streaming.Streamers;

namespace SolnoTix.Services.Streaming
{
    public interface IStreamer : IDisposable
    {
        event EventHandler Closed;

        StreamerStatus Status { get; }

        bool CanRestart { get; }

        bool CanStart { get; }

        void Subscribe();

        void Start(string serverUrl);

        void Stop();

        void Restart();

        bool Restart(string serverUrl);

        IEnumerable<DataAdapter> Adapters { get; }

        string AdapterName { get; }

        bool HasUncompletedSubscription { get; }

        void CompleteSubscription();
    }
}
