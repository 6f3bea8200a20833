/*
 * Snapshot of one market's state: its id, its upstream flag, and the listeners still alive when
 * the snapshot was taken.
 */
using System;
using System.Collections.Generic;

namespace SolnoTix.Services.Markets.PriceSubscription
{
	public class SubscriptionInfo
	{
		public int MarketId { get; set; }

		public bool IsSubscribed { get; }

		public Subscription[] Subscriptions { get; set; }

		public SubscriptionInfo()
		{
		}

		internal SubscriptionInfo(KeyValuePair<Int32, MarketSubscription> e)
		{
			MarketId = e.Key;
			IsSubscribed = e.Value.IsSubscribed;
			Subscriptions = e.Value.GetSubscriptions();
		}
	}
}
