namespace GALVENO.Services
{
    /// <summary>
    /// The brand's price colours, as colour strings.
    /// </summary>
    public interface IColorProvider
    {
        string PriceUpColor { get; }

        string PriceDownColor { get; }

        /// <summary>
        /// Price up colour of the Japanese forex brand.
        /// </summary>
        string ForexJPUpColor { get; }

        /// <summary>
        /// Price down colour of the Japanese forex brand.
        /// </summary>
        string ForexJPDownColor { get; }
    }
}
