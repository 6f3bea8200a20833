namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// .NET version custom dimension scope
    /// </summary>
    public class NetVersion : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetVersion"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public NetVersion(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // Sent as custom dimension 2; the index must match the dimension defined for the
                // tracking property.
                return "cd2";
            }
        }
    }
}
