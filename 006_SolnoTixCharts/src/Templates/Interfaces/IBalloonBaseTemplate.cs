namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a base template for a balloon on the chart.
    /// </summary>
    public interface IBalloonBaseTemplate
    {
        /// <summary>
        /// Gets the trade line template.
        /// </summary>
        ILineTemplate Line
        {
            get;
        }

        /// <summary>
        /// Gets the balloon font template.
        /// </summary>
        IFontTemplate Font
        {
            get;
        }
    }
}
