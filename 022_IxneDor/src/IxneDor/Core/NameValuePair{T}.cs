namespace IxneDor.Core
{
    /// <summary>
    /// A value with the name it is shown or stored under.
    /// </summary>
    public class NameValuePair<T> : INameValuePair<T>
    {
        /// <summary>
        /// Initializes an empty pair, for serializers.
        /// </summary>
        public NameValuePair()
        {
        }

        /// <summary>
        /// Initializes a pair of the name and the value.
        /// </summary>
        public NameValuePair(string name, T value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <inheritdoc />
        public string Name { get; set; }

        /// <inheritdoc />
        public T Value { get; set; }

        /// <summary>
        /// Returns the name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
