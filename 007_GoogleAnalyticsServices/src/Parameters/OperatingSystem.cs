namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// Operation system custom dimension scope
    /// </summary>
    public class OperatingSystem : Parameter
    {
        /// <summary>
        /// Sent as custom dimension 1, and filled only on login hits.
        /// </summary>
        public OperatingSystem(string value) : base(value)
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                return "cd1";
            }
        }
    }
}
