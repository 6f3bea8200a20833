/*
 * Controls fake price generation over an interval, and reports progress through total and elapsed
 * time and an active flag.
 */
using System;

namespace SolnoTix.Services.Interfaces
{
	public interface IFakePriceProvider
	{
		void StartGeneration(TimeSpan interval, int frequency, int parts);
		void StopGeneration();
		int Subscriptions { get; }
		TimeSpan TotalTime { get; }
		TimeSpan ElapsedTime { get; }
		int Frequency { get; }
		int SubscriptionGroups { get; }
		bool IsActive { get; }
	}
}
