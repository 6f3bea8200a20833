namespace GoogleAnalytics.Services.Enums
{
    /// <summary>
    /// http://www.analyticsedge.com/blog/advanced-guide-to-build-http-requests-with-parameters-that-google-analytics-collects
    /// https://support.google.com/ga360/answer/6167529?hl=en&ref_topic=2889048&visit_id=636220581285800735-2275372163&rd=1#RequiredParameters
    /// </summary>
    public static class Parameters
    {
        /// <summary>
        /// The protocol version
        /// </summary>
        public const string ProtocolVersion = "v";

        /// <summary>
        /// The tracking id
        /// </summary>
        public const string TrackingId = "tid";

        /// <summary>
        /// The client id
        /// </summary>
        public const string ClientId = "cid";

        /// <summary>
        /// The user id
        /// </summary>
        public const string UserId = "uid";
        /// <summary>
        /// Its value decides how the service reads the other parameters of the same hit.
        /// </summary>
        public const string HitType = "t";
        public const string EventValue = "ev";
        /// <summary>
        /// Together with dp, this gives the page address reported for a hit.
        /// </summary>
        public const string DocumentHostName = "dh";
        public const string DocumentPath = "dp";
        /// <summary>
        /// An event hit needs both a category and an action.
        /// </summary>
        public const string EventCategory = "ec";
        public const string EventAction = "ea";
        public const string EventLabel = "el";

        /// <summary>
        /// User ID
        /// </summary>
        public const string CustomDimension1 = "cd1";

        /// <summary>
        /// Customer ID
        /// </summary>
        public const string CustomDimension2 = "cd2";

        /// <summary>
        /// Custom dimension keys are "cd" plus the dimension index, and skipped indices have no
        /// constant. LogOnAnalyticsConverter writes the account type here.
        /// </summary>
        public const string CustomDimension3 = "cd3";
        
        /// <summary>
        /// Max Ordering Quantity
        /// </summary>
        public const string CustomDimension9 = "cd9";
        public const string CustomDimension10 = "cd10";
        public const string CustomDimension11 = "cd11";
        public const string CustomDimension12 = "cd12";
        public const string CustomDimension13 = "cd13";
        public const string CustomDimension14 = "cd14";
        public const string CustomDimension21 = "cd21";
        public const string CustomDimension22 = "cd22";
        public const string CustomDimension23 = "cd23";
        public const string CustomDimension24 = "cd24";

        /// <summary>
        /// Instrument ID
        /// </summary>
        public const string CustomDimension25 = "cd25";
        public const string CustomDimension27 = "cd27";
        public const string CustomDimension28 = "cd28";
        public const string CustomDimension30 = "cd30";
        public const string CustomDimension31 = "cd31";

        /// <summary>
        /// Instrument Bid Quote
        /// </summary>
        public const string CustomDimension34 = "cd34";

        /// <summary>
        /// Instrument Offer Quote
        /// </summary>
        public const string CustomDimension35 = "cd35";

        /// <summary>
        /// Instrument Last Quote Direction
        /// </summary>
        public const string CustomDimension36 = "cd36";

        /// <summary>
        /// Instrument Gui Name
        /// </summary>
        public const string CustomDimension37 = "cd37";

        /// <summary>
        /// Account Operator ID
        /// </summary>
        public const string CustomDimension57 = "cd57";

		/// <summary>
		/// Custom metrics have their own numbering under "cm", separate from the "cd" indices.
		/// </summary>
		public const string CustomMetric1 = "cm1";
	}
}
