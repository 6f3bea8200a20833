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
        /// Other names of a solid line.
        /// </summary>
        Line = Solid,

        SolidLine = Solid,

        Lines = Solid,

        ZigZag = Solid,

        Custom = Solid,

        /// <summary>
        /// Other names of a dashed line.
        /// </summary>
        Dashed = Dash,

        DashLine = Dash,

        LongDash = Dash,

        ShortDash = Dash,

        /// <summary>
        /// Other names of a dotted line.
        /// </summary>
        Dotted = Dot,

        DotLine = Dot,

        DottedLine = Dot,

        Dots2 = Dot,

        /// <summary>
        /// Other names of the dash-dot line.
        /// </summary>
        DotDash = DashDot,

        DotsAndDashes = DashDot,

        /// <summary>
        /// Other names of a histogram.
        /// </summary>
        Histogram2 = Histogram,

        DarkBars = Histogram,

        AwesomeOscillator = Histogram,

        /// <summary>
        /// Outputs drawn as single points rather than a joined line.
        /// </summary>
        Dots = Points,

        DotsRare = Points,

        DotsVeryRare = Points,

        DotsVeryFew = Points,

        FancyDot = Points,

        DiamondStep = Points,

        NoLine = Points
    }
}
