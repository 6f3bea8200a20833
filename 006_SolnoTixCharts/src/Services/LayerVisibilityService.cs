/*
 * Holds the visibility switches for chart layers, grid lines, crosshair, high-low zone and
 * horizontal price-level lines. Each Update method stores its value and requests a redraw; the
 * crosshair switch also publishes InvalidateChartAreasEvent.
 */
using System;
using System.Linq;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using IxneDor.Helpers;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
    public class LayerVisibilityService : ILayerVisibilityService
    {
        /// <summary>
        /// Every ChartLayerType value, so all layers start visible.
        /// </summary>
        internal static readonly ChartLayerType[] DefaultVisibleLayers = CreateDefaultVisibleLayers();
        /// <summary>
        /// Shares the static default array until UpdateVisibleLayers replaces it.
        /// </summary>
        private ChartLayerType[] _layers = DefaultVisibleLayers;
        /// <summary>
        /// These four flags start false, so the extras stay hidden until switched on.
        /// </summary>
        private bool _isGridLinesVisible;
        private bool _isCrossHairVisible;
        private bool _isHighLowZoneVisible;
        private bool _isHorizontalLineVisible;        
        private readonly IDrawRequestor _drawRequestor;
        private readonly IEventAggregator _eventAggregator;

        public LayerVisibilityService(IDrawRequestor drawRequestor, IEventAggregator eventAggregator)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }
            _drawRequestor = drawRequestor;
            _eventAggregator = eventAggregator;
        }

        public void UpdateIsGridLinesVisible(bool isVisible)
        {
            _isGridLinesVisible = isVisible;
            _drawRequestor.Redraw();
        }

        public bool IsGridLinesVisible()
        {
            return _isGridLinesVisible;
        }

        public void UpdateIsHorizontalLinePriceLevelVisible(bool isVisible)
        {
            _isHorizontalLineVisible = isVisible;
            _drawRequestor.Redraw();
        }

        public bool IsHorizontalLinePriceLevelVisible => _isHorizontalLineVisible;

        public void UpdateIsCrossHairVisible(bool isVisible)
        {
            _isCrossHairVisible = isVisible;
            _drawRequestor.Redraw();
            // Published with a null payload, after and in addition to the redraw request.
            _eventAggregator.GetEvent<InvalidateChartAreasEvent>().Publish(null);
        }

        public bool IsCrossHairVisible()
        {
            return _isCrossHairVisible;
        }

        public bool IsLayerVisible(ChartLayerType layer)
        {
            // Linear search; a layer counts as visible only if it is in the current array.
            return _layers.Any(p => p == layer);
        }

        public void UpdateVisibleLayers(ChartLayerType[] visibleLayers)
        {
            // Stores the caller's array itself, so later edits to that array change visibility
            // without a redraw.
            _layers = visibleLayers;
            _drawRequestor.Redraw();
        }

        public bool IsHighLowZoneVisible()
        {
            return _isHighLowZoneVisible;
        }

        public void UpdateIsHighLowZoneVisible(bool isVisible)
        {
            _isHighLowZoneVisible = isVisible;
            _drawRequestor.Redraw();
        }

        private static ChartLayerType[] CreateDefaultVisibleLayers()
        {
            return EnumHelper.GetValuesArray<ChartLayerType>();
        }
    }
}
