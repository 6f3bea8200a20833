namespace GoogleAnalytics.Services.Parameters
{
    using GoogleAnalytics.Services.Enums;

    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#t">API parameter instance</a>
    /// </summary>
    public class HitType : RequiredParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HitType"/> class.
        /// </summary>
        /// <param name="value">
        ///     The value.
        /// </param>
        public HitType(HitTypes value) : base(value.ToString().ToLower())
        {
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                // The value is the lower-cased enum name: HitTypes.ScreenView gives "screenview"
                // and HitTypes.Timing gives "timing".
                return "t";
            }
        }
    }
}
