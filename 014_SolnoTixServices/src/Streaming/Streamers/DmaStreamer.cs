/*
 * Streamer bound to the data adapter named "FIXDMA". The constructor passes the client, loggers,
 * event aggregator, session and adapters to the base Streamer unchanged.
 */
using System;
using System.Collections.Generic;
using GALVENO.Services.Logging;
using SolnoTix.Models;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Streaming.Adapters;
using Lightstreamer.DotNet.Client;
using Prism.Events;
using SolnoTix.Services.Server;

namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;
    using System.Diagnostics.CodeAnalysis;

    public class DmaStreamer : Streamer
    {
        /// <summary>
        /// The only override here; every other behavior comes from Streamer.
        /// </summary>
        public override string AdapterName => "FIXDMA";

        public DmaStreamer(
            ILsClient client,
            IStreamerLogger streamerLogger,
            IEventAggregator eventAggregator,
            ISession session,
            IEnumerable<DataAdapter> adapters,
            Func<Type, INamedLogger> factoryLogger)
            : base(
                client,
                streamerLogger,
                eventAggregator,
                session,
                adapters,
                factoryLogger)
        {
        }
    }
}
