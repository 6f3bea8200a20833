/*
 * Subscribes or unsubscribes price streams for one market id or a sequence of ids.
 */
using System.Collections.Generic;

namespace SolnoTix.Services.Markets
{
	public interface IPriceStreamerAdapter
	{
		void Subscribe(int marketId);
		void Subscribe(IEnumerable<int> marketIds);
		void Unsubscribe(int marketId);
		void Unsubscribe(IEnumerable<int> marketIds);
	}
}
