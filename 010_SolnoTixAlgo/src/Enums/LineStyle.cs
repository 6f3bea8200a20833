namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Histogram is valid for outputs but is rejected by LevelLineAttribute.
    /// </summary>
    public enum LineStyle
    {
        /// <summary>
        /// Solid line..
        /// </summary>
        Solid,

        /// <summary>
        /// Dashed line..
        /// </summary>
        Dash,

        /// <summary>
        /// Dotted line..
        /// </summary>
        Dot,

        /// <summary>
        /// An alternating of one dash and one dot, dash..
        /// </summary>
        DashDot,

        /// <summary>
        /// An alternating of one dash and two dots..
        /// </summary>
        DashDotDot,

        /// <summary>
        /// Histogram...
        /// </summary>
        Histogram,

        /// <summary>
        /// draw indicator using Points..
        /// </summary>
        Points,

        /// <summary>
        /// A short-dashed line; drawn solid where no short dash exists.
        /// </summary>
        ShortDash = 7,

        /// <summary>
        /// A line drawn with a pattern of its own.
        /// </summary>
        Custom = 8
    }
}
