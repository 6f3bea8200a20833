/*
 * Builds the ordered layer sequence for an indicator frame from layer instances injected through
 * the constructor. ListLayers yields them lazily. Both grid line layers depend on the grid
 * visibility setting and the crosshair layer on the crosshair setting. Every other layer is always
 * returned. Unlike the main frame set, this sequence has no background, spread, domain lines,
 * candles or trading system objects layer.
 */
namespace SolnoTix.Charts.Layers.Factories
{
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.Chart;
    using System.Collections.Generic;

    public class IndicatorFrameLayerFactory : IChartLayerFactory
    {
        private readonly GridVerticalLinesLayer _gridVerticalLinesLayer;
        private readonly GridHorizontalLinesLayer _gridHorizontalLinesLayer;
        private readonly LevelLinesLayer _levelLinesLayer;
        private readonly ChartObjectsLayer _chartObjectsLayer;
        private readonly TrendVerticalLinesLayer _trendVerticalLinesLayer;
        private readonly BalloonLayer _balloonLayer;
        private readonly SelectionLayer _selectionLayer;
        private readonly ZoomLayer _zoomLayer;
        private readonly CrossHairLayer _crossHairLayer;
        private readonly ILayerVisibilityService _layerVisibilityService;

        public IndicatorFrameLayerFactory(
            GridVerticalLinesLayer gridVerticalLinesLayer,
            GridHorizontalLinesLayer gridHorizontalLinesLayer,
            LevelLinesLayer levelLinesLayer,
            ChartObjectsLayer chartObjectsLayer,
            TrendVerticalLinesLayer trendVerticalLinesLayer,
            BalloonLayer balloonLayer,
            SelectionLayer selectionLayer,
            ZoomLayer zoomLayer,
            CrossHairLayer crossHairLayer,
            ILayerVisibilityService layerVisibilityService)
        {
            _gridVerticalLinesLayer = gridVerticalLinesLayer;
            _gridHorizontalLinesLayer = gridHorizontalLinesLayer;
            _levelLinesLayer = levelLinesLayer;
            _chartObjectsLayer = chartObjectsLayer;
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
            // Each grid layer is gated by its own call to the visibility service, made when
            // enumeration reaches it. With grid lines hidden, both are skipped and the sequence
            // starts with the level lines layer.
            if (_layerVisibilityService.IsGridLinesVisible())
            {
                yield return _gridVerticalLinesLayer;
            }
            if (_layerVisibilityService.IsGridLinesVisible())
            {
                yield return _gridHorizontalLinesLayer;
            }

            // These six layers are returned unconditionally and always in this fixed sequence,
            // whatever the visibility settings.
            yield return _levelLinesLayer;
            yield return _chartObjectsLayer;
            yield return _trendVerticalLinesLayer;
            yield return _balloonLayer;
            yield return _selectionLayer;
            yield return _zoomLayer;
            // The crosshair layer comes last, so a consumer walking the sequence in order handles
            // it after all other layers.
            if (_layerVisibilityService.IsCrossHairVisible())
            {
                yield return _crossHairLayer;
            }
        }
    }
}
