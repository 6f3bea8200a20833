namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// An enumeration of the <see cref="IMiscellaneousTemplate.AutoSizeYMinMaxBounds">preferred Y-limits of the chart </see>
    /// </summary>
    public enum AutoSizeYMinMaxBounds
    {
        /// <summary>
        /// Y-limits depends from the price of a <see cref="IEntityData">entity</see> series.
        /// </summary>
        Price,

        /// <summary>
        /// Y - limits depends from all of a <see cref="IEntityData">entity</see> series.
        /// </summary>
        AllData
    }
}
