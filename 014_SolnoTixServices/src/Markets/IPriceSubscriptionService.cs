/*
 * Tracks price subscriptions by market and listener object. A listener can subscribe, update its
 * markets and unsubscribe, and explicit market-listener pairs can be removed in bulk.
 */
using System;
using System.Collections.Generic;

namespace SolnoTix.Services.Markets
{
	public interface IPriceSubscriptionService
	{
		void Clear();
		PriceSubscription.Subscription Subscribe(int marketId, object listener);
		void UpdateSubscriptions(IEnumerable<int> markets, object listener);
		PriceSubscription.SubscriptionInfo[] GetSubscriptions();
		void Unsubscribe(int marketId, object listener);
		void Unsubscribe(IEnumerable<int> markets, object listener);
		void Unsubscribe(Tuple<int, object>[] subscriptions);
	}
}
