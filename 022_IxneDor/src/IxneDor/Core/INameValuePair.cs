namespace IxneDor.Core
{
    /// <summary>
    /// A value with the name it is shown or stored under.
    /// </summary>
    public interface INameValuePair<T>
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        T Value { get; set; }
    }
}
