/*
 * Supplies the ruler layers for an indicator window. The marks layer always comes first, and the
 * value crosshair layer follows only when the visibility service reports the crosshair as visible.
 */
namespace SolnoTix.Charts.Layers.Factories
{
    using System.Collections.Generic;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.ValueRuler;

    /// <summary>
    /// Will be used to create Ruler layers for the indicator windows .
    /// </summary>
    public class IndicatorFrameRulerLayerFactory: IValueRulerLayerFactory
    {
        private readonly MarksLayer _marksLayer;
        private readonly ValueCrossHairLayer _valueCrossHairLayer;
        private readonly ILayerVisibilityService _layerVisibilityService;

        public IndicatorFrameRulerLayerFactory(
            MarksLayer marksLayer,
            ValueCrossHairLayer valueCrossHairLayer,
            ILayerVisibilityService layerVisibilityService)
        {
            _marksLayer = marksLayer;
            _valueCrossHairLayer = valueCrossHairLayer;
            _layerVisibilityService = layerVisibilityService;
        }

        /// <summary>
        /// This is an iterator, so the crosshair check runs each time the sequence is enumerated,
        /// not when ListLayers is called. A stored copy of the result will not follow later
        /// visibility changes.
        /// </summary>
        public IEnumerable<ILayer> ListLayers()
        {
            yield return _marksLayer;

            if (_layerVisibilityService.IsCrossHairVisible())
            {
                yield return _valueCrossHairLayer;
            }
        }
    }
}
