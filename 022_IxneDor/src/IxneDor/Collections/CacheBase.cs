namespace IxneDor.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Thread-safe cache of values made on demand from their keys. A value is held strongly or,
    /// when <see cref="IsWeakReference"/> says so, only weakly, so the garbage collector may drop it
    /// once nothing else uses it; a dropped value is made again on the next request.
    /// </summary>
    /// <typeparam name="TKey">Type of the keys.</typeparam>
    /// <typeparam name="TValue">Type of the cached values.</typeparam>
    public abstract class CacheBase<TKey, TValue>
        where TValue : class
    {
        private readonly object _sync = new object();
        private readonly Dictionary<TKey, Entry> _entries = new Dictionary<TKey, Entry>();

        /// <summary>
        /// The cached value of the key, or null when there is none (or it was collected).
        /// </summary>
        public TValue Get(TKey key)
        {
            lock (this._sync)
                return this.Find(key);
        }

        /// <summary>
        /// The cached value of the key; when there is none it is made by <see cref="Create"/> and
        /// cached. A null made value is not cached.
        /// </summary>
        public TValue GetOrAdd(TKey key)
        {
            lock (this._sync)
            {
                var value = this.Find(key);
                if (value != null)
                    return value;

                value = this.Create(key);
                if (value != null)
                    this._entries[this.GetKey(value)] = new Entry(value, this.IsWeakReference(value));

                return value;
            }
        }

        /// <summary>
        /// Runs the action on every live cached value.
        /// </summary>
        public void ForEach(Action<TValue> action)
        {
            foreach (var value in this.GetValues())
                action(value);
        }

        /// <summary>
        /// Runs the action on every live cached value that is a <typeparamref name="T"/>.
        /// </summary>
        public void ForEach<T>(Action<T> action)
        {
            foreach (var value in this.GetValues().OfType<T>())
                action(value);
        }

        /// <summary>
        /// Empties the cache.
        /// </summary>
        public void Clear()
        {
            lock (this._sync)
                this._entries.Clear();
        }

        /// <summary>
        /// Makes the value of a key that is not cached; may return null.
        /// </summary>
        protected abstract TValue Create(TKey key);

        /// <summary>
        /// The key a value is cached under.
        /// </summary>
        protected abstract TKey GetKey(TValue value);

        /// <summary>
        /// True when the value may be collected while cached. Asked again on every access, so a
        /// value can move between strong and weak holding.
        /// </summary>
        protected virtual bool IsWeakReference(TValue value)
        {
            return true;
        }

        private TValue Find(TKey key)
        {
            Entry entry;
            if (!this._entries.TryGetValue(key, out entry))
                return null;

            var value = entry.Value;
            if (value == null)
            {
                this._entries.Remove(key);
                return null;
            }

            entry.SetWeak(this.IsWeakReference(value), value);
            return value;
        }

        private TValue[] GetValues()
        {
            lock (this._sync)
            {
                foreach (var key in this._entries.Where(e => e.Value.Value == null).Select(e => e.Key).ToArray())
                    this._entries.Remove(key);

                return this._entries.Values.Select(e => e.Value).Where(e => e != null).ToArray();
            }
        }

        private sealed class Entry
        {
            private TValue _strong;
            private WeakReference<TValue> _weak;

            public Entry(TValue value, bool isWeak)
            {
                this.SetWeak(isWeak, value);
            }

            public TValue Value
            {
                get
                {
                    TValue value;
                    return this._strong ?? (this._weak != null && this._weak.TryGetTarget(out value) ? value : null);
                }
            }

            public void SetWeak(bool isWeak, TValue value)
            {
                this._strong = isWeak ? null : value;
                this._weak = isWeak ? new WeakReference<TValue>(value) : null;
            }
        }
    }
}
