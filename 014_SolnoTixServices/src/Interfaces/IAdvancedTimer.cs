/*
 * Timer set up with a callback and a delegate that reads a nullable interval from server settings.
 */
using System;
using SolnoTix.Services.Settings;

namespace SolnoTix.Services.Interfaces
{
	public delegate TimeSpan? GetTimerInterval(IServerSettings settings);

	public interface IAdvancedTimer : IDisposable
	{
		void Initialize(GetTimerInterval getInterval, Action onTimer);
	}
}
