/*
 * Pub/sub event reporting a streamer restart attempt, with the streamer's type as a string and
 * whether the restart succeeded.
 */
using System;
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Events
{
    public class StreamerRestartedEventArgs : EventArgs
    {
        public string StreamerType { get; }
        public bool Succeed { get; }

        public StreamerRestartedEventArgs(string streamerType, bool succeed)
        {
            StreamerType = streamerType;
            Succeed = succeed;
        }
    }

    public class StreamerRestartedEvent : CiPubSubEvent<StreamerRestartedEventArgs>
    {
    }
}
