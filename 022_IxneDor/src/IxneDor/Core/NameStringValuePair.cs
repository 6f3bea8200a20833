namespace IxneDor.Core
{
    /// <summary>
    /// A text value with its name.
    /// </summary>
    public class NameStringValuePair : NameValuePair<string>
    {
        /// <summary>
        /// Initializes an empty pair, for serializers.
        /// </summary>
        public NameStringValuePair()
        {
        }

        /// <summary>
        /// Initializes a pair of the name and the value.
        /// </summary>
        public NameStringValuePair(string name, string value)
            : base(name, value)
        {
        }
    }
}
