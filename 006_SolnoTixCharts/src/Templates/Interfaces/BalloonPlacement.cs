namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// An enumeration of the <see cref="IBalloonTemplateEx.Placement">balloon placements</see>.
    /// </summary>
    public enum BalloonPlacement
    {
        /// <summary>
        /// Shows a balloon on the y-axis ruler.
        /// </summary>
        YAxis = 0,

        /// <summary>
        /// Shows a balloon on the chart.
        /// </summary>
        Chart = 1
    }
}
