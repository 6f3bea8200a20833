namespace SolnoTix.Charts.Templates.Interfaces.Bars
{
    /// <summary>
    /// Represents a <see cref="IBarTemplate">template</see> for the <see cref="Enums.ChartType.Renko"/> chart <see cref="Enums.ChartType">type</see>.
    /// </summary>
    public interface IRenkoBarTemplate : IExtendedBarTemplate, IBarTemplate
    {
        /// <summary>
        /// Gets a box size.
        /// </summary>
        int BoxSize
        {
            // Renko keeps its own BoxSize alongside the extended up and down border colors.
            get;
        }
    }
}
