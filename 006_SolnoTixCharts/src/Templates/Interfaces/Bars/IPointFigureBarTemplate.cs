using IxneDor.Algo;
using SolnoTix.Algo;

namespace SolnoTix.Charts.Templates.Interfaces.Bars
{
    /// <summary>
    /// Represents a <see cref="IPointFigureBarTemplate">template</see> for the <see cref="Enums.ChartType.PointFigure"/> chart <see cref="Enums.ChartType">type</see>.
    /// </summary>
    public interface IPointFigureBarTemplate : IBarTemplate
    {
        /// <summary>
        /// Gets a box size.
        /// </summary>
        int BoxSize
        {
            // BoxSize and ReversalAmount are integers, so fractional boxes cannot be expressed.
            get;
        }

        /// <summary>
        /// Gets a reversal amount.
        /// </summary>
        int ReversalAmount
        {
            get;
        }

        /// <summary>
        /// Gets a price.
        /// </summary>
        DataSeriesType Price
        {
            // Chooses the price series the point and figure boxes are built from.
            get;
        }
    }
}
