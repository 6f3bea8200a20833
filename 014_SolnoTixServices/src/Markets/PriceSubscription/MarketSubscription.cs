/*
 * Tracks the listeners of one market as weakly referenced subscriptions, plus a flag saying
 * whether the market is currently subscribed upstream. Adding a listener that already has a live
 * entry returns that entry, while a dead entry for it is replaced. Counting active entries first
 * prunes subscriptions whose listener has been collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;

namespace SolnoTix.Services.Markets.PriceSubscription
{
	internal class MarketSubscription
	{
		private readonly List<Subscription> _subscriptions = new List<Subscription>();

		/// <summary>
		/// Reading this property removes dead entries as a side effect.
		/// </summary>
		public bool IsNotEmpty => CountActive() > 0;

		public bool IsSubscribed { get; set; }

		public bool Any(Func<Subscription, bool> predicate)
		{
			return _subscriptions.Any(predicate);
		}

		public bool All(Func<Subscription, bool> predicate)
		{
			return _subscriptions.All(predicate);
		}

		public bool HasListener(object listener)
		{
			return _subscriptions.Any(p => p.AreEqual(listener) && p.IsAlive);
		}

		/// <summary>
		/// Matching uses reference equality on the listener, so two equal but distinct listener
		/// objects get separate entries.
		/// </summary>
		public Subscription AddListener(object listener)
		{
			var subscription = _subscriptions.FirstOrDefault(e => e.AreEqual(listener));
			if (subscription != null)
			{
				if (subscription.IsAlive)
				{
					return subscription;
				}
				_subscriptions.Remove(subscription);
			}
			subscription = new Subscription(listener);
			_subscriptions.Add(subscription);
			return subscription;
		}

		public Subscription[] GetSubscriptions()
		{
			// Returns only entries whose listener is still alive; dead ones stay in the list until
			// CountActive runs.
			return _subscriptions.Where(e=>e.IsAlive).ToArray();
		}

		public void RemoveListener(object listener)
		{
			Subscription subscription = _subscriptions.FirstOrDefault(p => p.AreEqual(listener));
			if (subscription != null)
			{
				_subscriptions.Remove(subscription);
			}
		}

		private int CountActive()
		{
			var deadSubscriptions = _subscriptions.Where(p => !p.IsAlive).ToArray();
			_subscriptions.RemoveRange(deadSubscriptions);
			return _subscriptions.Count;
		}
	}
}
