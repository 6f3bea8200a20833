namespace IxneDor.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Observable collection with range operations and a dirty flag. Range operations raise one
    /// <see cref="NotifyCollectionChangedAction.Reset"/> notification instead of one per item, because
    /// WPF collection views do not accept range notifications.
    /// </summary>
    /// <typeparam name="T">Type of the items.</typeparam>
    [Serializable]
    public class ObservableCollectionEx<T> : ObservableCollection<T>, IObservableCollection<T>
    {
        private const string CountPropertyName = "Count";
        private const string IndexerPropertyName = "Item[]";
        private const string IsDirtyPropertyName = "IsDirty";

                private bool _isDirty;

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public ObservableCollectionEx()
        {
        }

        /// <summary>
        /// Creates a collection holding the given items.
        /// </summary>
        public ObservableCollectionEx(IEnumerable<T> collection)
            : base(collection ?? Enumerable.Empty<T>())
        {
        }

        /// <summary>
        /// True when the items changed since the collection was created, initialised or last reset.
        /// </summary>
        public bool IsDirty
        {
            get { return this._isDirty; }
            private set
            {
                if (this._isDirty == value)
                    return;

                this._isDirty = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(IsDirtyPropertyName));
            }
        }

        /// <summary>
        /// Replaces all items with the given ones and raises a single reset.
        /// </summary>
        public virtual void Fill(IEnumerable<T> data)
        {
            var items = data?.ToArray() ?? new T[0];
            this.CheckReentrancy();
            this.ClearItemsSilently();
            foreach (var item in items)
                this.Items.Add(item);

            this.OnReset();
        }

        /// <summary>
        /// Fills the collection with its initial items; the collection is not dirty afterwards.
        /// </summary>
        public void Init(IEnumerable<T> data)
        {
            this.Fill(data);
            this.ResetDirty();
        }

        /// <summary>
        /// Marks the current items as the saved state.
        /// </summary>
        public void ResetDirty()
        {
            this.IsDirty = false;
        }

        /// <summary>
        /// Appends the given items and raises a single reset.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            var newItems = items?.ToArray() ?? new T[0];
            if (newItems.Length == 0)
                return;

            this.CheckReentrancy();
            foreach (var item in newItems)
                this.Items.Add(item);

            this.OnReset();
        }

        /// <summary>
        /// Removes the given items one by one, so derived classes see each removal and listeners get
        /// a Remove notification per item.
        /// </summary>
        public void RemoveRange(IEnumerable<T> items)
        {
            foreach (var item in items?.ToArray() ?? new T[0])
                this.Remove(item);
        }

        /// <inheritdoc />
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            this.IsDirty = true;
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Empties the underlying list without raising; the caller raises one reset afterwards.
        /// </summary>
        private void ClearItemsSilently()
        {
            this.Items.Clear();
        }

        private void OnReset()
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(CountPropertyName));
            this.OnPropertyChanged(new PropertyChangedEventArgs(IndexerPropertyName));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
