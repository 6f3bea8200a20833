/*
 * Holds one listener through a weak reference, so the subscription does not keep it alive, plus an
 * IsActive flag that starts true. Equality follows the listener targets, and the hash code becomes
 * 0 once the target is collected.
 */
using System;

namespace SolnoTix.Services.Markets.PriceSubscription
{
	public class Subscription: IEquatable<Subscription>
	{
		private readonly WeakReference _reference;

		public bool IsActive { get; set; }

		public bool IsAlive => _reference.IsAlive;

		/// <summary>
		/// Throws NullReferenceException once the listener has been collected, because Target is
		/// then null.
		/// </summary>
		public Type ListenerType => _reference.Target.GetType();

		public Subscription(object listener)
		{
			_reference = new WeakReference(listener, false);
			IsActive = true;
		}

		public bool AreEqual(object listener)
		{
			return _reference.Target == listener;
		}

		public bool Equals(Subscription other)
		{
			if (other == null)
			{
				return false;
			}
			return (this == other) || Equals(_reference.Target, other._reference.Target);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((Subscription) obj);
		}

		public override int GetHashCode()
		{
			if (_reference?.Target == null)
			{
				return 0;
			}
			return _reference.Target.GetHashCode();
		}
	}
}
