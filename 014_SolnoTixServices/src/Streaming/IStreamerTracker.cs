/*
 * Runnable contract that adds StartAllStreamers and StopAllStreamers operations.
 */
using IxneDor.Interfaces;

namespace SolnoTix.Services.Streaming
{
	public interface IStreamerTracker : IRunnable
	{
		void StopAllStreamers();

		void StartAllStreamers();
	}
}
