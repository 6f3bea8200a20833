namespace IxneDor.Core
{
    /// <summary>
    /// An item of a list or choice shown by name, holding its value; notifies bindings when either changes.
    /// </summary>
    public class ItemModel<T> : ObjectBase, INameValuePair<T>
    {
        private string _name;
        private T _value;

        /// <summary>
        /// Initializes an item of the name and the value.
        /// </summary>
        public ItemModel(string name, T value)
        {
            this._name = name;
            this._value = value;
        }

        /// <summary>
        /// Gets or sets the shown name.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.Set(ref this._name, value); }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public T Value
        {
            get { return this._value; }
            set { this.Set(ref this._value, value); }
        }

        /// <summary>
        /// Returns the name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
