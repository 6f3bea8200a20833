/*
 * Disposable streamer contract that also exposes its collection of StreamerAdapter instances.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Services.Streaming.Adapters;

namespace SolnoTix.Services.Streaming
{
	public interface IMultyStreamer : IStreamer, IDisposable
	{
		IEnumerable<StreamerAdapter> Adapters { get; }
	}
}
