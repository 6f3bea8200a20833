/*
 * Gives alert evaluation the signal sources of a frame and their nullable current values, along
 * with the latest and the previous tick.
 */
using System;
using System.Collections.Generic;

using SolnoTix.Charts.Alerts;

using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    public interface IAlertRuntime
    {
        IEnumerable<SignalSourceInfo> GetSources( Guid frameId );
        decimal? GetValue( SignalSourceInfo info );

        ITick Tick { get; }
        ITick PrevTick { get; }
    }
}
