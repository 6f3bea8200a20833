namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Fill styles for the trend background area, Solid being the default value 0.
    /// </summary>
    public enum FillPattern
    {
        /// <summary>
        /// solid  fill..
        /// </summary>
        Solid,

        /// <summary>
        /// No filling..
        /// </summary>
        None,

        /// <summary>
        /// Slash Fill Direction /.
        /// </summary>
        Slash,

        /// <summary>
        /// Back Slash Fill Direction.
        /// </summary>
        BackSlash,

        /// <summary>
        /// Small Squared shapes pattern.
        /// </summary>
        Squares,

        /// <summary>
        /// Small square Diamond Shape.
        /// </summary>
        Rhomb,

        /// <summary>
        /// Fill pattern with horizontal lines.
        /// </summary>
        HorizontalLines,

        /// <summary>
        /// Fill pattern with vertical lines.
        /// </summary>
        VerticalLines,

        /// <summary>
        /// Only the outline of the area is drawn, with no fill.
        /// </summary>
        Outline = 8
    }
}
