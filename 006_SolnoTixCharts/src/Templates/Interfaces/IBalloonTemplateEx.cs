namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents an extended template for the balloon on the chart.
    /// </summary>
    public interface IBalloonTemplateEx : IBalloonTemplate
    {
        /// <summary>
        /// Gets the balloon placement.
        /// </summary>
        BalloonPlacement Placement
        {
            get;
        }
    }
}
