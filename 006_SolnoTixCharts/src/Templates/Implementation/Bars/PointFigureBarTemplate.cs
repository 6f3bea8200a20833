/*
 * Point-and-figure bar settings: inherited colours and line width, plus a box size of 10, a
 * reversal of 2 and Close as the price series.
 */
namespace SolnoTix.Charts.Templates.Implementation.Bars
{
    using IxneDor.Algo;
    using SolnoTix.Algo;
    using SolnoTix.Charts.Templates.Interfaces.Bars;

    public class PointFigureBarTemplate : BarTemplate, IPointFigureBarTemplate
    {
        public int BoxSize { get; set; }
        public int ReversalAmount { get; set; }
        public DataSeriesType Price { get; set; }

        public PointFigureBarTemplate()
        {
            Price = DataSeriesType.Close;
            BoxSize = 10;
            ReversalAmount = 2;
        }
    }
}
