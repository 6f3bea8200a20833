using IxneDor.Core;

namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// An item of a list that the user can tick.
    /// </summary>
    public class CheckableItemModel<T> : ItemModel<T>
    {
        private bool _isChecked;

        /// <summary>
        /// Initializes an unticked item.
        /// </summary>
        public CheckableItemModel(string name, T value)
            : this(name, value, false)
        {
        }

        /// <summary>
        /// Initializes an item, ticked as given.
        /// </summary>
        public CheckableItemModel(string name, T value, bool isChecked)
            : base(name, value)
        {
            this._isChecked = isChecked;
        }

        /// <summary>
        /// Gets or sets whether the item is ticked.
        /// </summary>
        public bool IsChecked
        {
            get { return this._isChecked; }
            set { this.Set(ref this._isChecked, value); }
        }
    }
}
