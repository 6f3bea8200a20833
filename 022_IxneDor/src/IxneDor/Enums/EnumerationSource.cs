using System;
using System.Collections.Generic;

namespace IxneDor.Enums
{
    /// <summary>
    /// Makes and keeps the values of one open enumeration: one instance per name, with ids counted
    /// from zero in the order of creation.
    /// </summary>
    public class EnumerationSource<T>
        where T : Enumeration
    {
        private readonly Func<int, string, T> _factory;
        private readonly Dictionary<string, T> _values = new Dictionary<string, T>();
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Initializes the source with the factory that builds a value from its id and name.
        /// </summary>
        public EnumerationSource(Func<int, string, T> factory)
        {
            this._factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        /// <summary>
        /// Returns the value of the name, creating it with the next id when there is none yet.
        /// </summary>
        public T Create(string name)
        {
            lock (this._syncRoot)
            {
                T value;
                if (!this._values.TryGetValue(name, out value))
                {
                    value = this._factory(this._values.Count, name);
                    this._values.Add(name, value);
                }

                return value;
            }
        }

        /// <summary>
        /// Returns the value of the name; null when none was created.
        /// </summary>
        public T Get(string name)
        {
            lock (this._syncRoot)
            {
                T value;
                return name != null && this._values.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
