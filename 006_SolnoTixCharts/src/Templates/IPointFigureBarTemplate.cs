/*
 * Bar template settings for point-and-figure bars: box size, reversal amount and the price series
 * used.
 */
namespace SolnoTix.Charts.Templates
{
    using SolnoTix.Algo;

    public interface IPointFigureBarTemplate : IBarTemplate
    {
        int BoxSize { get; }

        int ReversalAmount { get; }

        DataSeriesType Price { get; }
    }
}
