/*
 * Supplies the two layers of a trend frame, the trend layer followed by the trend vertical lines
 * layer. There are no visibility checks, so every enumeration yields both in that order.
 */
namespace SolnoTix.Charts.Layers.Factories
{
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.Chart;
    using System.Collections.Generic;

    public class TrendFrameLayerFactory : IChartLayerFactory
    {
        private readonly TrendLayer _trendLayer;
        private readonly TrendVerticalLinesLayer _trendVerticalLinesLayer;

        public TrendFrameLayerFactory(
            TrendLayer trendLayer,
            TrendVerticalLinesLayer trendVerticalLinesLayer)
        {
            _trendLayer = trendLayer;
            _trendVerticalLinesLayer = trendVerticalLinesLayer;
        }

        public IEnumerable<ILayer> ListLayers()
        {
            yield return _trendLayer;
            yield return _trendVerticalLinesLayer;
        }
    }
}
