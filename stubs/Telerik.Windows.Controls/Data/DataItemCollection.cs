// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid's data item collection.
namespace Telerik.Windows.Data
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Windows.Controls;

    /// <summary>
    /// The items a grid shows, after filtering and sorting.
    /// </summary>
    public class DataItemCollection : IEnumerable
    {
        private readonly ItemCollection items;

        internal DataItemCollection(ItemCollection items)
        {
            this.items = items;
        }

        /// <summary>
        /// Raised when items are added, removed or the shown items are reset.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { ((INotifyCollectionChanged)this.items).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)this.items).CollectionChanged -= value; }
        }

        /// <summary>
        /// Number of items shown.
        /// </summary>
        public int Count => this.items.Count;

        /// <summary>
        /// Whether the grid shows no item.
        /// </summary>
        public bool IsEmpty => this.items.IsEmpty;

        /// <summary>
        /// The item at an index.
        /// </summary>
        public object this[int index] => this.items[index];

        /// <summary>
        /// The index of an item, or -1.
        /// </summary>
        public int IndexOf(object item) => this.items.IndexOf(item);

        /// <summary>
        /// The items shown.
        /// </summary>
        public IEnumerator GetEnumerator() => ((IEnumerable)this.items).GetEnumerator();
    }
}
