/*
 * Builds the ordered layer sequence for the main chart frame, the fullest set among these
 * factories. The constructor only stores the injected layers and the visibility service.
 * ListLayers then yields them lazily, from the domains background through grid lines, spread,
 * domain lines, candles, level lines, chart objects and trading system objects to the interaction
 * layers, ending with the crosshair. Grid and crosshair layers are included only when the
 * visibility service allows, and this is checked during enumeration.
 */
namespace SolnoTix.Charts.Layers.Factories
{
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.Chart;
    using System.Collections.Generic;

    public class MainFrameLayerFactory : IChartLayerFactory
    {
        private readonly DomainsBackgroundLayer _domainsBackgroundLayer;
        private readonly GridVerticalLinesLayer _gridVerticalLinesLayer;
        private readonly GridHorizontalLinesLayer _gridHorizontalLinesLayer;
        private readonly SpreadLayer _spreadLayer;
        private readonly DomainsLinesLayer _domainsLinesLayer;
        /// <summary>
        /// The candles layer is held through its interface rather than a concrete type, so any
        /// ICandlesLayer implementation can be injected here.
        /// </summary>
        private readonly ICandlesLayer _candlesLayer;
        private readonly LevelLinesLayer _levelLinesLayer;
        private readonly ChartObjectsLayer _chartObjectsLayer;
        private readonly TradingSystemObjectsLayer _tradingSystemObjectsLayer;
        private readonly TrendVerticalLinesLayer _trendVerticalLinesLayer;
        private readonly BalloonLayer _balloonLayer;
        private readonly SelectionLayer _selectionLayer;
        private readonly ZoomLayer _zoomLayer;
        private readonly CrossHairLayer _crossHairLayer;
        private readonly ILayerVisibilityService _layerVisibilityService;

        public MainFrameLayerFactory(
            DomainsBackgroundLayer domainsBackgroundLayer,
            GridVerticalLinesLayer gridVerticalLinesLayer,
            GridHorizontalLinesLayer gridHorizontalLinesLayer,
            SpreadLayer spreadLayer,
            DomainsLinesLayer domainsLinesLayer,
            ICandlesLayer candlesLayer,
            LevelLinesLayer levelLinesLayer,
            ChartObjectsLayer chartObjectsLayer,
            TradingSystemObjectsLayer tradingSystemObjectsLayer,
            TrendVerticalLinesLayer trendVerticalLinesLayer,
            BalloonLayer balloonLayer,
            SelectionLayer selectionLayer,
            ZoomLayer zoomLayer,
            CrossHairLayer crossHairLayer,
            ILayerVisibilityService layerVisibilityService)
        {
            _domainsBackgroundLayer = domainsBackgroundLayer;
            _gridVerticalLinesLayer = gridVerticalLinesLayer;
            _gridHorizontalLinesLayer = gridHorizontalLinesLayer;
            _spreadLayer = spreadLayer;
            _domainsLinesLayer = domainsLinesLayer;
            _candlesLayer = candlesLayer;
            _levelLinesLayer = levelLinesLayer;
            _chartObjectsLayer = chartObjectsLayer;
            _tradingSystemObjectsLayer = tradingSystemObjectsLayer;
            _trendVerticalLinesLayer = trendVerticalLinesLayer;
            _balloonLayer = balloonLayer;
            _selectionLayer = selectionLayer;
            _zoomLayer = zoomLayer;
            _crossHairLayer = crossHairLayer;
            _layerVisibilityService = layerVisibilityService;
        }

        /// <summary>
        /// Get the various layers responsible to draw on screen
        /// </summary>
        public IEnumerable<ILayer> ListLayers()
        {
            // The background layer is always yielded first and is never filtered, so it precedes
            // all grid lines and chart content in the sequence.
            yield return _domainsBackgroundLayer;

            // Grid visibility is asked twice, once per grid layer, each time enumeration reaches a
            // check. If grid lines are hidden, the spread layer comes right after the background
            // layer.
            if (_layerVisibilityService.IsGridLinesVisible())
            {
                yield return _gridVerticalLinesLayer;
            }
            if (_layerVisibilityService.IsGridLinesVisible())
            {
                yield return _gridHorizontalLinesLayer;
            }

            yield return _spreadLayer;
            yield return _domainsLinesLayer;
            // Candles sit after spread and domain lines and before level lines and all object
            // layers in the returned order.
            yield return _candlesLayer;
            yield return _levelLinesLayer;
            yield return _chartObjectsLayer;
            yield return _tradingSystemObjectsLayer;
            yield return _trendVerticalLinesLayer;
            yield return _balloonLayer;
            yield return _selectionLayer;
            yield return _zoomLayer;
            // The crosshair comes last and depends on the visibility service at enumeration time.
            // When it is hidden, the zoom layer ends the sequence.
            if (_layerVisibilityService.IsCrossHairVisible())
            {
                yield return _crossHairLayer;
            }
        }
    }
}
