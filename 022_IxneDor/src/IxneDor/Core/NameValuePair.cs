namespace IxneDor.Core
{
    /// <summary>
    /// A text value with its name.
    /// </summary>
    public class NameValuePair : NameValuePair<string>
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
        public NameValuePair(string name, string value)
            : base(name, value)
        {
        }
    }
}
